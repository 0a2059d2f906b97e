/// <summary>
/// Story id together with a float clear time.
/// </summary>
public interface IUserStoryData
{
    int StoryId                 { get; } 
    float ClearTime             { get; }
}
