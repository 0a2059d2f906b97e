/*
 * Base for per-frame edits to a camera transform; CCameraController keeps modifiers sorted by
 * Priority and calls OnModifyCameraTransform only on active ones.
 */
using UnityEngine;

public abstract class ACameraModifier
{
    private int m_Priority;
    private bool m_bActive;

    public ACameraModifier()
    {
        m_Priority = 0;
        m_bActive = true;
    }

    public int Priority
    {
        get { return m_Priority; }
        set { m_Priority = value; }
    }

    public virtual bool IsActive
    {
        get { return m_bActive; }
        set { m_bActive = value; }
    }

    public abstract void OnModifyCameraTransform(CCameraTransform io_Transform);
}
