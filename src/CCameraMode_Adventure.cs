/// <summary>
/// Adventure camera mode whose activate, deactivate and late-update hooks do nothing; Default
/// returns a new empty parameter object on every access.
/// </summary>
public class CCameraMode_Adventure : ACameraMode
{
	public class CActivateParams : ACameraMode.IActivateParams
	{
		public static CActivateParams Default 
		{ 
			get
			{
				CActivateParams params_ = new CActivateParams();

				return params_;
			}
		}
	}

	//==============
	// public
	//==============

	public override void OnBecomeActive( ACameraMode i_PrevMode, ACameraMode.IActivateParams i_Params )
	{
	}

	public override void OnBecomeInActive( ACameraMode i_NextMode )
	{
	}

	public override void LateUpdate()
	{
	}
}
