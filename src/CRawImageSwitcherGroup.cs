/*
 * Wires a serialized resource source into the sibling CRawImageSwitcher at Awake, and forwards
 * Flash, with its file name and count, to that switcher's Replace; ExecuteInEditMode makes Awake
 * run in the editor too.
 */
using UnityEngine;

[RequireComponent(typeof(CRawImageSwitcher))]
[ExecuteInEditMode]
public class CRawImageSwitcherGroup : MonoBehaviour
{
#region Fields

    [SerializeField]
    CResourceSource.LoadProgressObserver m_offlineController;
    CRawImageSwitcher _switcher;

#endregion

#region MonoBehaviour Messages

    void Awake()
    {
        _switcher = GetComponent<CRawImageSwitcher>();

        // Has to follow the GetComponent call, since InitData dereferences _switcher.
        InitData();
    }

# endregion

#region Methods

    public void InitData()
    {
        _switcher.resourceSource = m_offlineController;
    }

    public void Flash(string resFileName, uint count)
    {
        _switcher.Replace(resFileName, count);
    }
#endregion
}
