/// <summary>
/// ストーリー選択のモード (set by StorySelectModeButton, read by the story select screen)
/// </summary>
public enum SelectStoryMode
{
	MainStory = 0,
	CharacterStory,
}
