/// <summary>
/// Caches the possessed pawn as a CEventPlayerPawn, or null when it is another kind of pawn. The
/// cache is set after the base possess logic runs and cleared before the base unpossess logic runs.
/// </summary>
public abstract class AEventPlayerPawnController : APawnController
{
	#region [Private Field]
	private CEventPlayerPawn	m_EventPlayerPawn;
	#endregion

	#region [Property]
	public CEventPlayerPawn EventPlayerPawn { get { return m_EventPlayerPawn; } }
	#endregion

	#region [Monobehaviour Override Method]
	protected override void OnPossess( APawn i_Pawn )
	{
		base.OnPossess( i_Pawn );
		//------------------------------
		m_EventPlayerPawn = i_Pawn as CEventPlayerPawn;
	}

	protected override void OnUnPossess()
	{
		m_EventPlayerPawn = null;
		//------------------------------
		base.OnUnPossess();
	}
	#endregion
}
