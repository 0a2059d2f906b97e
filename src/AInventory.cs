/*
 * Base component for items a pawn can hold, with an owner link that is kept in step over the
 * network. The static factories create a resource through CResourceManager and keep it only when
 * the created object carries an AInventory; otherwise the object is passed to DestroyResource. On
 * Awake the owner is reset and the networked instantiation data, or null without a NetworkView, is
 * handed to SetupByInstantiationData for subclasses. SetOwnerGameObject applies the owner locally
 * and, on the network owner, sends the owner's network id by RPC so that peers resolve it and run
 * the same SetOwnerGameObject_Impl.
 */
using UnityEngine;
using System;

/////////////////////////////////////////////////////////////////////////
//!	@brief		持ち物を表す抽象クラス
/////////////////////////////////////////////////////////////////////////
public abstract class AInventory : CMonoBehaviour
{
	// 所有者
	protected GameObject	m_OwnerGameObject;
	/// <summary>
	/// Cached APawn component of the owner; null when there is no owner or when the owner has no
	/// APawn component.
	/// </summary>
	protected APawn			m_OwnerPawn;
	
	/////////////////////////////////////////////////////////////////////////
    // Accessor
    /////////////////////////////////////////////////////////////////////////
	public GameObject OwnerGameObject { get { return m_OwnerGameObject; } }
	public APawn OwnerPawn { get { return m_OwnerPawn; } }

    #region Instantiate
    /////////////////////////////////////////////////////////////////////////
    //! Instantiate
    /////////////////////////////////////////////////////////////////////////
    //-------------------------------------------------------
    //! @brief Instantiate
    //-------------------------------------------------------
    public static AInventory InstantiateInventory(bool i_bSceneObject, string i_ResourcePathName, Vector3 i_vPos, Quaternion i_qRot, object[] i_aData = null, bool i_bReplicate = true)
    {
        GameObject obj = CResourceManager.InstantiateResource(i_bSceneObject, i_ResourcePathName, i_vPos, i_qRot, i_aData, i_bReplicate);

        // When no AInventory is found, the object (which may itself be null) goes to
        // DestroyResource and null is returned. A non-null result therefore always has an
        // inventory component.
        AInventory inventory = (obj == null) ? null : obj.GetComponent<AInventory>();
        if (inventory == null)
        {
            DestroyResource(obj);
            return null;
        }
        return inventory;
    }
    //-------------------------------------------------------
    //! @brief InstantiateAsync
    //-------------------------------------------------------
    public static void InstantiateInventoryAsync(bool i_bSceneObject, string i_ResourcePathName, Vector3 i_vPos, Quaternion i_qRot, object[] i_aData = null, bool i_bReplicate = true, Action<AWeapon> i_Callback = null)
    {
        // The callback runs once the resource manager hands back the object. It receives the
        // inventory cast to AWeapon, which is null when creation failed, when the object had no
        // AInventory, or when the inventory is not an AWeapon.
        CResourceManager.InstantiateResourceAsync(i_bSceneObject, i_ResourcePathName, i_vPos, i_qRot, i_aData, i_bReplicate, (obj) =>
        {
            AInventory inventory = (obj == null) ? null : obj.GetComponent<AInventory>();
            AWeapon    weapon    = null;
            if (inventory == null)
            {
                DestroyResource(obj);
            }
            else
            {
                weapon = inventory as AWeapon;
            }

            if (i_Callback != null)
            {
                i_Callback(weapon);
            }
        });
    }
    //-------------------------------------------------------
    //! @brief 生成時データによる設定
    //-------------------------------------------------------
    protected virtual void SetupByInstantiationData(object[] i_aData)
    {
        // Nothing to do.
    }
    #endregion

    /////////////////////////////////////////////////////////////////////////
    //! Initialize
    /////////////////////////////////////////////////////////////////////////
    #region Initialize
    //-------------------------------------------------------
    //! @brief Awake
    //-------------------------------------------------------
    protected override void Awake()
    {
        UseNetwork = true;
        
        base.Awake();

        m_OwnerGameObject = null;
		m_OwnerPawn = null;

        // Without a NetworkView the data is null, so overrides of SetupByInstantiationData must
        // accept a null array.
        object[] aData = (NetworkView == null) ? null : NetworkView.instantiationData;
        SetupByInstantiationData(aData);
    }
    //-------------------------------------------------------
    //! @brief Start
    //-------------------------------------------------------
    protected virtual void Start()
    {
    }
    #endregion

    /////////////////////////////////////////////////////////////////////////
    //! Update
    /////////////////////////////////////////////////////////////////////////
    #region 所有者の設定
    public void SetOwnerGameObject(ENetTargets i_eNetTargets, GameObject i_Owner)
    {
        // The local copy changes only when CNetworkManager.IsLocalTarget says the target set
        // includes this client.
        if (CNetworkManager.IsLocalTarget(i_eNetTargets))
        {
            SetOwnerGameObject_Impl(i_Owner);
        }
        // Only the network owner of an object that has a network id forwards the change, and never
        // for a Local-only target. Peers then run RPC_SetOwnerGameObject.
        if (NetworkID != -1 && IsNetOwner && i_eNetTargets != ENetTargets.Local)
        {
            // The RPC carries an int rather than the object, so a null owner is sent as -1.
            int owner_id = (i_Owner == null) ? -1: i_Owner.GetNetworkID();
            NetworkView.RPC("RPC_SetOwnerGameObject", i_eNetTargets, true, new object[]{owner_id});
        }
    }
    protected virtual void SetOwnerGameObject_Impl(GameObject i_Owner)
    {
        // Setting the same owner again returns early, so the APawn lookup runs only on a real
        // change.
        if (m_OwnerGameObject == i_Owner)
        {
            return;
        }
        
        m_OwnerGameObject = i_Owner;
        if(i_Owner != null) {
            m_OwnerPawn = i_Owner.GetComponent<APawn>();
        } else {
			m_OwnerPawn = null;
		}
    }
    [PunRPC]
    [RPC]
    protected void RPC_SetOwnerGameObject(int i_OwnerNetworkId)
    {
        // The id is mapped back to this client's object, and the result goes through the same path
        // as a local call.
        GameObject owner = CNetworkManager.FindGameObject(i_OwnerNetworkId);
        SetOwnerGameObject_Impl(owner);
    }
    #endregion
}
