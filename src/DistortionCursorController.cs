/*
 * On each pointer press, spawns the prefab at the pressed point, depth world units from the main
 * camera, and destroys it one second later.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class DistortionCursorController : MonoBehaviour , IPointerDownHandler
{
    public GameObject prefabs;
    public float depth = 20f;

    private void Start()
    {
        
    }

    public void OnPointerDown(PointerEventData eve)
    {
        var pos = eve.position;
        var cursorPos = Camera.main.ScreenToWorldPoint(new Vector3(pos.x, pos.y, depth));
        var obj = Instantiate(prefabs, cursorPos, Quaternion.identity);
        Destroy(obj,1f);
    }

    private void Update()
    {
    }
}
