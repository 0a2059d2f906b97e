/*
 * Bit flags for home scene parts; each member has its own bit, so several can be combined with
 * bitwise or.
 */
using System;

/// <summary>
/// ホームシーンの構成要素
/// </summary>
[Flags]
public enum HomeSceneComponent
{
    None = 0,
    TopLeft = 1,
    TopRight = 1 << 1,
    Left = 1 << 2,
    Right = 1 << 3,
    Bot = 1 << 4,
    SubMenu = 1 << 5,
    StoryMenu = 1 << 6,
    RealTime = 1 << 7,
    Details = 1 << 8,
    DetailsVisible = 1 << 9,
    HeaderTitle = 1 << 10,
    FogRed = 1 << 11,
    HomeButton = 1 << 12,
    /// <summary>
    /// All covers bits 0 to 10 only, so FogRed and HomeButton must be added to it separately.
    /// </summary>
    All = TopLeft | TopRight | Left | Right | Bot | SubMenu | StoryMenu | RealTime | Details | DetailsVisible | HeaderTitle
}
