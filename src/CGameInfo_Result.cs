/// <summary>
/// The result scene's game info: the flow's final buttons end it, its ToNext leaving for the battle's back scene.
/// No countdown runs, so only ToNext moves on.
/// </summary>
public class CGameInfo_Result : CGameInfo_ResultBase
{
	protected override bool IsStartTimer()
	{
		return false;
	}

	protected override bool IsNextOk()
	{
		return false;
	}

	public override void ToNext()
	{
		m_NextScene = GetBackScene();
	}
}
