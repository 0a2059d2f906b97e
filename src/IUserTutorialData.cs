/// <summary>
/// Tutorial progress: the current step, a finished check per step and a first-view check per view.
/// </summary>
public interface IUserTutorialData
{
    ETutorialStep CurrentStep { get; }
    bool IsFinished(ETutorialStep i_eStep);
    bool IsViewedFirst(ETutorialFirstView i_eFirstView);
}
