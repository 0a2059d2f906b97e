/// <summary>
/// Object with a team id, changed through SetTeamId, which also takes an ENetTargets argument.
/// </summary>
public interface ITeamObject
{
    int TeamId { get; }

    void SetTeamId(ENetTargets i_eNetTargets, int i_NewTeamId);
}
