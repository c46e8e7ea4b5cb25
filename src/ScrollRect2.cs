using UnityEngine.UI;

/// <summary>
/// The world map's scroll view.
/// </summary>
public class ScrollRect2 : ScrollRect
{
}
