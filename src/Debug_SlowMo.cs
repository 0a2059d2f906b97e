/*
 * Sets Time.timeScale to timeScale while enabled and back to 1 when disabled. Changing timeScale
 * while enabled has no effect until the component is enabled again.
 */
using UnityEngine;

public class Debug_SlowMo : MonoBehaviour
{
    [Range(0.01f, 1)]
    public float timeScale = 0.5f;

    private void OnEnable()
    {
        Time.timeScale = timeScale;
    }

    private void OnDisable()
    {
        Time.timeScale = 1f;
    }
}
