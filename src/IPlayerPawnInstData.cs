/*
 * Serializable spawn data for a pawn: a character id and level plus four clothes ids.
 */
using ExitGames.Client.Photon;

public interface IPlayerPawnInstData
{
    byte[] Serialize();

    int CharacterId { get; }
    int CharacterLevel { get; }

    int ClothesIdTops { get; }

    int ClothesIdBottoms { get; }

    int ClothesIdAccessory0 { get; }

    int ClothesIdAccessory1 { get; }
}
