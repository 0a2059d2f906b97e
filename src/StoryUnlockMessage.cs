/*
 * One story-unlock line that stays hidden after Initialize until Play is called. Play shows its
 * text, plays the attached Animation, waits frame by frame for it to stop and then runs the
 * callback given to Initialize.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StoryUnlockMessage : MonoBehaviour
{
    [SerializeField]
    private Animation animation;
    [SerializeField]
    private Text text;
    private System.Action callback;

    public StoryUnlockMessage()
    {
    }

    public void Initialize(string message)
    {
        // An empty callback keeps CR_Play from calling a null delegate.
        this.Initialize(message, () => {});
    }

    public void Initialize(string message, System.Action callback)
    {
        this.gameObject.SetActive(true);
        this.text.gameObject.SetActive(false);
        this.text.text = message;
        this.callback = callback;
    }

    public void Play()
    {
        this.text.gameObject.SetActive(true);
        this.StartCoroutine(this.CR_Play());
    }

    private IEnumerator CR_Play()
    {
        StoryUnlockMessage unlockMessage = this;
        unlockMessage.animation.Play();
        do
        {
            yield return null;
        }
        while (unlockMessage.animation.isPlaying);
        unlockMessage.callback();
    }
}
