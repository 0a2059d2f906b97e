/*
 * Wires a serialized resource source into the sibling CImageSwitcher at Awake and forwards Flash
 * calls to that switcher's Replace by resource file name; ExecuteInEditMode makes Awake run in the
 * editor too.
 */
using UnityEngine;

[RequireComponent(typeof(CImageSwitcher))]
[ExecuteInEditMode]
public class CImageSwitcherGroup : MonoBehaviour
{
    #region Fields

    [SerializeField]
    CResourceSource.LoadProgressObserver m_offlineController;
    CImageSwitcher _switcher;

    #endregion

    #region MonoBehaviour Messages

    void Awake()
    {
        _switcher = GetComponent<CImageSwitcher>();

        // Has to run after the GetComponent call, because InitData dereferences _switcher.
        InitData();
    }

    # endregion

    #region Methods

    public void InitData()
    {
        _switcher.resourceSource = m_offlineController;
    }

    public void Flash(string resFileName)
    {
        _switcher.Replace(resFileName);
    }
    #endregion
}
