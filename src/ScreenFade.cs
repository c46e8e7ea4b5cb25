/// <summary>
/// The screen fader's shared alpha; the level scenes reset it to clear when they start.
/// </summary>
public static class ScreenFade
{
	public static float CurrentAlpha;
}
