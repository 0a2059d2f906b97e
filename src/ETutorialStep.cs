/// <summary>
/// チュートリアルステップ
/// </summary>
public enum ETutorialStep
{
    First,
    /// <summary>
    /// Steps are spaced by 100, which leaves room for values between them.
    /// </summary>
    NameInput = 100,
    Prologue = 200,
    InGame = 300,
    WeaponSelect = 400,
    Complete = 1000,
}
