/// <summary>
/// What a player pawn is instantiated with (character, level, clothes), as its Pb message.
/// </summary>
public class CPlayerPawnInstData : Pb.CPBPlayerPawnInstData, IPlayerPawnInstData {
	//
	public CPlayerPawnInstData() : base() { }
	/// <summary>
	/// The as cast gives null when i_Data is not a Pb.CPBPlayerPawnInstData, and that null is what
	/// CopyFrom receives.
	/// </summary>
	public CPlayerPawnInstData( IPlayerPawnInstData i_Data ) : base() {
		this.CopyFrom( i_Data as Pb.CPBPlayerPawnInstData );
	}
	public CPlayerPawnInstData( byte[] i_aPBData ) {
		// Parses into a fresh base message with Deserializer, then copies it in. Null bytes pass
		// null to CopyFrom.
		Pb.CPBPlayerPawnInstData kPBData = i_aPBData == null ? null : new Pb.CPBPlayerPawnInstData().Deserializer( i_aPBData ) as Pb.CPBPlayerPawnInstData;
		this.CopyFrom( kPBData );
	}

	/// <summary>
	/// Hides the base Deserialize so callers get the wrapper type.
	/// </summary>
	public static new CPlayerPawnInstData Deserialize( byte[] i_aPBData ) {
		return new CPlayerPawnInstData( i_aPBData );
	}

	//
	public int CharacterId { get { return this.charaId; } }
	/// <summary>
	/// These properties are read-only views of the message fields, which are filled by copying or
	/// deserializing.
	/// </summary>
	public int CharacterLevel { get { return this.charaLevel; } }
	public int ClothesIdTops { get { return this.clothesIdTops; } }
	public int ClothesIdBottoms { get { return this.clothesIdBottoms; } }
	public int ClothesIdAccessory0 { get { return this.clothesIdAccessory0; } }
	public int ClothesIdAccessory1 { get { return this.clothesIdAccessory1; } }

	//
	public byte[] Serialize() { return this.Serializer(); }
} // class CPlayerPawnInstData
