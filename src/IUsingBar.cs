/// <summary>
/// Bar that can be shown, hidden and given a float rate.
/// </summary>
public interface IUsingBar
{
    void ShowBar();
    void HideBar();
    void SetRate(float rate);
}
