/// <summary>
/// Character, level and clothing ids for an event pawn, plus Serialize to turn the data into bytes.
/// </summary>
public interface IEventPlayerPawnInstData
{
    byte[] Serialize();

    int CharacterId { get;}
    int CharacterLevel { get; }
    int ClothesIdTops { get; }
    int ClothesIdBottoms { get; }
    int ClothesIdAccessory0 { get; }
    int ClothesIdAccessory1 { get; }
}
