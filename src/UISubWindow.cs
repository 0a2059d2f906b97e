/*
 * Opens and closes a full-screen sub window with DOTween: the window scales in and out vertically
 * while the shadow behind it fades.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// シェルとかメニュー画面とかみたいに全画面を抑えるけどもとの画面に戻る場合のためのタイプ
/// </summary>
public class UISubWindow : MonoBehaviour
{
    public Transform Window;
    /// <summary>
    /// Windowの背景に置く黒半透明 自分のactiveで制御する
    /// </summary>
    public Image WindowShadow;

    private Color ShadowColor;

    private void Awake()
    {
        if (WindowShadow != null)
        {
            // The shadow's colour as set in the scene is saved once, so every Open fades back to
            // it.
            ShadowColor = WindowShadow.color;
        }
    }

    public void Open()
    {
        gameObject.SetActive(true);
        if (Window != null)
        {
            Window.gameObject.SetActive(true);
            CanvasGroup canv = Window.GetOrAddComponent<CanvasGroup>();
            // Input is blocked until the 0.25 second grow from zero height finishes.
            canv.interactable = false;
            Window.localScale = new Vector3(1, 0, 1);
            Window.DOScale(Vector3.one, 0.25f).SetEase(Ease.InExpo).OnComplete(() =>
            {
                canv.interactable = true;
            });
        }

        if (WindowShadow != null)
        {
            WindowShadow.gameObject.SetActive(true);
            WindowShadow.color = Color.clear;
            // The shadow fades in over 2 seconds, well after the window has finished opening.
            WindowShadow.DOColor(ShadowColor, 2);
        }
    }

    public void Close()
    {
        if (Window != null)
        {
            CanvasGroup canv = Window.GetOrAddComponent<CanvasGroup>();
            canv.interactable = false;
            Window.DOScale(new Vector3(1, 0, 1), 0.25f).SetEase(Ease.InExpo).OnComplete(() =>
            {
                // The window and this object are deactivated only after the shrink finishes;
                // without a Window, this object hides at once.
                Window.gameObject.SetActive(false);
                gameObject.SetActive(false);
            });
        }
        else
        {
            gameObject.SetActive(false);
        }

        if (WindowShadow != null)
        {
            WindowShadow.DOColor(Color.clear, 0.1f).OnComplete(() => WindowShadow.gameObject.SetActive(false));
        }
    }
}
