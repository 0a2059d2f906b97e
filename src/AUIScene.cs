using UnityEngine;

/// <summary>
/// Only one scene UI lives at a time: a newly awakened one destroys the current one and takes its
/// place.
/// </summary>
public class AUIScene : MonoBehaviour
{
	protected static AUIScene s_Current;

	public static AUIScene Current { get { return s_Current; } }

	/// This is only useful to distribute positions for multiple uis in the world.
	/// If an object doesnt overlap with any ui
	public virtual bool CheckOnUIScreenPosition(Vector2 i_vScreenPos)
	{
		return false;
	}

    protected virtual void Awake()
    {
        if (s_Current != null)
        {
            Destroy(s_Current.gameObject);
        }

        s_Current = this;
    }

    protected virtual void OnDestroy()
    {
        // Only the current scene clears Current; an old one destroyed by the Awake of its
        // replacement leaves it alone.
        if (s_Current == this)
        {
            s_Current = null;
        }
    }
}
