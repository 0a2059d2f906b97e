/// <summary>
/// Exposes a banned word list as a count plus a lookup by index.
/// </summary>
public interface IBannedWordDef
{
    int BannedWordCount { get; }

    string GetBannedWord(int indx);
}
