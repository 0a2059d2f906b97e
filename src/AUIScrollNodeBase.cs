/*
 * Base for a scroll row that records the position and data item the controller hands it;
 * subclasses override the empty hooks.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class AUIScrollNodeBase<T> : MonoBehaviour {
    public int    DataId { get; private set; }
    public T      CacheData { get; protected set; }
    public virtual void ChangeData(int dataId, T data){
        DataId = dataId;
        CacheData = data;
    }
    public virtual void UpdateData() {
    }
    public virtual void Pickup(){

    }
}
