/// <summary>
/// Called by a wardrobe button with the item id it was set up for and whether the switch is forced.
/// </summary>
public delegate void ButtonEvent(int id, bool force);
