/*
 * Wraps the protobuf weapon instance message so it can be used through IWeaponInstData. It can be
 * built empty, copied from another instance, or deserialized from bytes. Its properties read the
 * message fields directly, and Serialize writes the message back to bytes.
 */
using UnityEngine;


public class CWeaponInstData : Pb.CPBWeaponInstData, IWeaponInstData
{
	#region constructor
	public CWeaponInstData(){}
	/// <summary>
	/// The source reaches the base constructor only as a CWeaponInstData; any other implementation
	/// arrives there as null.
	/// </summary>
	public CWeaponInstData( IWeaponInstData i_Data ) : base( i_Data as CWeaponInstData ){}
	public CWeaponInstData( byte[] i_aPBData ) : this()
	{
		// Null bytes skip deserializing, and null is passed to CopyFrom.
		Pb.CPBWeaponInstData tPb = ( ( i_aPBData == null ) ? null : new Pb.CPBWeaponInstData().Deserializer( i_aPBData ) as Pb.CPBWeaponInstData );
		CopyFrom( tPb );
	}
	#endregion



	#region IWeaponInstData

	public int OwnerNetworkId { get{ return ownerNetworkId; } }
	public int WeaponId { get{ return weaponId; } }
	public int WeaponLevel { get{ return weaponLevel; } }
	public float Deterioration { get{ return deterioration; } }
	public float ReinforceFireInterval { get{ return reinforceFireInterval; } }

    /// <summary>
    /// 強化値に定義されたマズルブラー抑制する割合
    /// </summary>
    public float ReinforceMuzzleBlur { get { return reinforceMuzzleBlur; } }

    /// <summary>
    /// 強化値に定義された人に与えるダメージ
    /// </summary>
    public float ReinforceDamageToHuman { get { return reinforceDamageToHuman; } }

    /// <summary>
    /// 強化値に定義された物に与えるダメージ
    /// </summary>
    public float ReinforceDamageToMaterial { get { return reinforceDamageToMaterial; } }

    /// <summary>
    /// 強化値に定義された爆発エフェクトの大きさ
    /// </summary>
    public float ReinforceDamageAreaMaxRange { get { return reinforceDamageAreaMaxRange; } }

    /// <summary>
    /// 強化値に定義された弾数
    /// </summary>
    public int ReinforceMaxMagazineAmmoCount { get { return reinforceMaxMagazineAmmoCount; } }

    /// <summary>
    /// 強化値に定義された所有弾数
    /// </summary>
    public int ReinforceMaxSpareAmmoCount { get { return reinforceMaxSpareAmmoCount; } }

    /// <summary>
    /// 強化値に定義された最大操作角度
    /// </summary>
    public float ReinforceMaxBalisticAngle { get { return reinforceMaxBalisticAngle; } }

	/// <summary>
	/// Produces the byte form that the byte-array constructor reads back.
	/// </summary>
	public byte[] Serialize()
	{
		return this.Serializer();
	}
	#endregion
}
