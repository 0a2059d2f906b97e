/*
 * Scroll item component that stores an index and a definition id, which Set assigns together.
 */
using UnityEngine;


public class CInfiniteScrollExItemBase : CMonoBehaviour {
    public int m_DefId;
    public int m_Index;

    public void Set(int i_Index, int i_DefId){
        m_Index = i_Index;
        m_DefId = i_DefId;
    }

    protected override void Awake() {
        base.Awake();
    }
}
