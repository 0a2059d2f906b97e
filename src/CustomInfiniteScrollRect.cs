using UnityEngine.UI;

/// <summary>
/// The scroll rect CInfiniteScrollEx drives; it turns it off while it moves the content itself.
/// </summary>
public class CustomInfiniteScrollRect : ScrollRect
{
}
