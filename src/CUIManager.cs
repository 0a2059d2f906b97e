/*
 * Scales the screen resolution at start-up and publishes the factor in ScreenRate. When the
 * singleton initializes, it creates one persistent static canvas from a prefab, and it destroys
 * that canvas on finalize. It also offers static helpers that raycast the current EventSystem at a
 * screen position. GetUIObjects does the single raycast and the other three helpers filter or
 * count its result, so all of them need EventSystem.current to be set.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CUIManager : CMonoSingleton<CUIManager>
{
    private CUIStaticCanvas m_StaticCanvas;
    public CUIStaticCanvas StaticCanvas { get { return m_StaticCanvas; } }

    // マルチ解像度対応を制御
    public static float ScreenRate = 1f;

    // マルチ解像度対応、最大1334×750 まで
    private void Awake()
    {
        // スマホのサイズは以下のサイトのリストを参考にした
        // http://pocketcolle.com/resolution/
        // 4.7inch(iPhone 6/6s)と同等の画面サイズが１３３４×７５０
        float resolution = 1334f / Screen.width;
        // １３３４×７５０よりサイズが大きくならないように
        if (resolution > 1.0f) { resolution = 1.0f; }
        // 少数の画面回転時のサイズ補正の計算方法未調査のため少数点を切り捨て
        int horizontal = (int)(Screen.width * resolution);
        // Height uses the same factor as width, so the aspect ratio is kept: a 2668×1500 screen
        // gives 0.5 and becomes 1334×750, while a 1080-wide screen gives about 1.24, which is
        // clamped to 1, so it stays unchanged.
        int vertical = (int)(Screen.height * resolution);
        Screen.SetResolution(horizontal, vertical, true, 15);

        // ScreenRate is set only after the resize; it is 1 on screens no wider than 1334 pixels
        // and below 1 on wider ones.
        ScreenRate = resolution;
    }

    //------------------------------------------------------------------
    // コールバック
    //------------------------------------------------------------------
    override protected void OnInitialize()
    {
        // The null check keeps repeated initialization from creating a second canvas.
        if (m_StaticCanvas == null) {
            GameObject prefab = CMonoSingleton<CResourceManager>.Instance.Load<GameObject>("Prefabs/Base/StaticCanvas");
            GameObject go = (GameObject)Instantiate(prefab);
            m_StaticCanvas = (go != null) ? go.GetComponent<CUIStaticCanvas>() : null;
            if (m_StaticCanvas != null) {
                // DontDestroyOnLoad keeps the canvas alive across scene loads; an instance without
                // a CUIStaticCanvas component is destroyed instead, leaving StaticCanvas null.
                DontDestroyOnLoad(go);
                go.name = "StaticCanvas";
            }
            else if (go != null) {
                Destroy(go);
            }
        }
    }

    //------------------------------------------------------------------
    override protected void OnFinalize()
    {
        // Destroys the whole GameObject that OnInitialize created, not just the component.
        if (m_StaticCanvas != null) {
            Destroy(m_StaticCanvas.gameObject);
        }
    }

    //------------------------------------------------------------------
    // ヘルパー
    //------------------------------------------------------------------
    public static List<RaycastResult> GetUIObjects(Vector2 i_vScreenPos)
    {
        var eventSystem = EventSystem.current;
        PointerEventData pointer = new PointerEventData(eventSystem);
        pointer.position = i_vScreenPos;

        List<RaycastResult> raycastResults = new List<RaycastResult>();
        // RaycastAll fills the list from every raycaster the EventSystem knows, and a new list is
        // returned on every call.
        eventSystem.RaycastAll(pointer, raycastResults);

        return raycastResults;
    }

    public static bool CheckOverUIObject(Vector2 i_vScreenPos)
    {
        List<RaycastResult> injectResults = GetUIObjects(i_vScreenPos);

        // True when any raycaster reports a hit at the position.
        return 0 < injectResults.Count;
    }

    public static bool CheckOverUIObjectByZeroDistance(Vector2 i_vScreenPos)
    {
        const int THRESHOLD = 0;

        List<RaycastResult> hitResults = GetUIObjects(i_vScreenPos);
        // With THRESHOLD at 0, this is true when at least one hit has a distance of exactly 0;
        // hits at any other distance are ignored.
        return THRESHOLD < hitResults.FindAll((RaycastResult hit) => hit.distance == 0).Count;
    }

    public static List<RaycastResult> GetUIObjectsByZeroDistance(Vector2 i_vScreenPos)
    {
        List<RaycastResult> hitResults = GetUIObjects(i_vScreenPos);

        // Same filter as above, returning the matching hits in their original order.
        return hitResults.FindAll((RaycastResult hit) => hit.distance == 0);
    }
}
