/*
 * Turns this object every frame so its forward axis points at the main camera.
 */
using UnityEngine;

public class BillBoardObject : MonoBehaviour {

    void Update()
    {
        transform.LookAt(Camera.main.transform.position);
    }
}
