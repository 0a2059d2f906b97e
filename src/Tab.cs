/*
 * Base for a tab page that its TabManager switches on and off; NotifyManager asks the manager to
 * make this tab the current one.
 */
using UnityEngine;

public abstract class Tab : MonoBehaviour
{
    [SerializeField]
    private TabManager tabManager;
    /// <summary>
    /// Tracks whether OnActive was the last hook called; this private field hides the inherited
    /// Behaviour.enabled inside this class.
    /// </summary>
    private bool enabled;

    public abstract void OnActive();

    public abstract void OnInactive();

    public void NotifyManager()
    {
        this.tabManager.ChangeTab(this);
    }

    public void Initialize(bool isFirst)
    {
        if (isFirst)
        {
            this.OnActive();
            this.enabled = true;
        }
        else
        {
            this.OnInactive();
            this.enabled = false;
        }
    }

    public void Activate()
    {
        if (this.enabled)
            return;
        this.OnActive();
        this.enabled = true;
    }

    public void Deactivate()
    {
        if (!this.enabled)
            return;
        this.OnInactive();
        this.enabled = false;
    }
}
