/*
 * Loads a scene when this object is clicked, additively by default, and updates the header title
 * and back key. Clicks are debounced to one per second, and input through EventSystemController is
 * switched off until half a second after the load finishes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;

public class HomeSceneAddSceneButton : MonoBehaviour, IPointerClickHandler
{
#pragma warning disable 0649
    [SerializeField]
    private string targetScene;
    [SerializeField]
    private string title;
    [SerializeField]
    private bool useAdditive = true;
#pragma warning restore 0649

    private const float lockTime = 1;
    private float lastCheckTime = 0f;

    private void OnEnable()
    {
        // Zero means "no click yet", so the first click after each enable always passes the lock.
        lastCheckTime = 0;
    }

    public void OnPointerClick(PointerEventData eve)
    {
        float diff = Time.time - lastCheckTime;
        // Example: a click accepted at 10.0 s blocks one at 10.6 s (diff 0.6); one at 11.2 s is
        // accepted.
        if (diff > lockTime || lastCheckTime == 0)
        {
            lastCheckTime = Time.time;
            StartCoroutine(LoadSceneAsync());
            HomeSceneManager.instance.SetHeaderTitle(title);
            BackKeyContoroller.Instance.DisableBackKey();
        }
    }

    private IEnumerator LoadSceneAsync()
    {
        EventSystemController.enabled = false;
        yield return SceneManager.LoadSceneAsync(targetScene, useAdditive ? LoadSceneMode.Additive : LoadSceneMode.Single);
        // The extra half second keeps input disabled briefly after the scene has loaded.
        yield return new WaitForSeconds(0.5f);
        EventSystemController.enabled = true;
    }

}
