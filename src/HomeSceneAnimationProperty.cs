/// <summary>
/// ホームシーンでアニメーションを再生するGameObjectをプロパティ毎に分離
/// </summary>
public enum HomeSceneAnimationProperty
{
    /// <summary>
    /// Implicitly numbered 0 to 8 in order, unlike the bit values in HomeSceneComponent.
    /// </summary>
    TopRight,
    Bot,
    Left,
    Right,
    StoryMenu,
    RealTime,
    TopLeft,
    SubMenu,
    Details,
}
