/*
 * Serializable settings for a kill-count reward; playEffect is a coroutine that shows the effect
 * object for the given seconds, then hides it, and does nothing when no effect is assigned.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class KillCount {
    public GameObject effect;
    public int soundEffectId;
    public float period = 20.0f;
    public float extraScore = 2.0f;

    public IEnumerator playEffect(float period) {
        if (this.effect == null)
            yield break;

        this.effect.SetActive(true);
        yield return new WaitForSeconds(period);
        this.effect.SetActive(false);
    }

    public void forceActivateEffect(bool state) {
        this.effect.SetActive(state);
    }
}
