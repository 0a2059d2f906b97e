/// <summary>
/// Exposes an event player pawn's character id, level and four clothing ids as read-only properties
/// over the Pb.CPBEventPlayerPawnInstData base, and moves that data to and from bytes through the
/// base's Deserializer, CopyFrom and Serializer. The interface constructor uses an as cast, which
/// passes null to the base for any implementation not derived from it.
/// </summary>
public class CEventPlayerPawnInstData : Pb.CPBEventPlayerPawnInstData, IEventPlayerPawnInstData {
	//
	public CEventPlayerPawnInstData() : base() { }
	public CEventPlayerPawnInstData( IEventPlayerPawnInstData i_Data ) : base( i_Data as Pb.CPBEventPlayerPawnInstData ) { }
	public CEventPlayerPawnInstData( byte[] i_aPBData ) {
		//
		Pb.CPBEventPlayerPawnInstData kPBData = i_aPBData == null ? null : new Pb.CPBEventPlayerPawnInstData().Deserializer( i_aPBData ) as Pb.CPBEventPlayerPawnInstData;
		this.CopyFrom( kPBData );
	}

	//
	public int CharacterId { get { return this.charaId; } }
	public int CharacterLevel { get { return this.charaLevel; } }
	public int ClothesIdTops { get { return this.clothesIdTops; } }
	public int ClothesIdBottoms { get { return this.clothesIdBottoms; } }
	public int ClothesIdAccessory0 { get { return this.clothesIdAccessory0; } }
	public int ClothesIdAccessory1 { get { return this.clothesIdAccessory1; } }

	//
	public byte[] Serialize() { return this.Serializer(); }
} // class CEventPlayerPawnInstData
