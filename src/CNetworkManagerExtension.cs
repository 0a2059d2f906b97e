/*
 * Extension overloads let callers pass a single ignoreBot flag, or a self/team filter, instead of
 * the full flag list that CNetworkManager expects. Each overload forwards to the manager, negating
 * ignoreBot where it becomes an include flag.
 */
using System;

// CNetworkManagerの別名引数での呼び出し(名前付き引数の呼び出し元に合わせた入口)
public static class CNetworkManagerExtension
{
	public static void ForEachURI(this CNetworkManager i_NetMan, Func<CUserReplicationInfo, bool> i_Func, bool ignoreBot)
	{
		// ignoreBot is inverted before it is forwarded, so false here becomes true in the second
		// flag of the call.
		i_NetMan.ForEachURI(i_Func, true, !ignoreBot);
	}

	public static void ForEachURD(this CNetworkManager i_NetMan, Func<IUserReplicationData, bool> i_Func, bool ignoreBot)
	{
		i_NetMan.ForEachURD(i_Func, true, !ignoreBot);
	}

	// includeSelf: 自分も含める / onlyMemberInMyRoom: 自分と同じチームのみ
	public static void ForEachURD(this CNetworkManager i_NetMan, Func<IUserReplicationData, bool> i_Func, bool includeSelf, bool onlyMemberInMyRoom, bool i_bBot = true)
	{
		// Own data is read once, before iteration, and every callback compares against that single
		// reference.
		IUserReplicationData my = i_NetMan.GetMyUserReplicationData();
		i_NetMan.ForEachURD((urd) => {
			// Excluded entries return true without calling i_Func. For the rest, i_Func's own
			// return value is passed straight through.
			if(!includeSelf && urd == my) { return true; }
			// When there is no own data (my is null), the team filter is skipped and every team
			// passes.
			if(onlyMemberInMyRoom && my != null && urd.TeamId != my.TeamId) { return true; }
			return i_Func(urd);
		}, true, i_bBot);
	}

	public static void GetCurrentTeamPlayerCount(this CNetworkManager i_NetMan, bool IncludeHuman, bool IncludeBot, out int humanCountTeamNone, out int humanCountTeam0, out int humanCountTeam1)
	{
		// All three counts come back unchanged from the manager call.
		i_NetMan.GetCurrentTeamPlayerCount(IncludeHuman, IncludeBot, out humanCountTeamNone, out humanCountTeam0, out humanCountTeam1);
	}
}
