/// <summary>
/// The HUD's buttons, in the order HUD.FindUIElements puts them in m_MovementButtons.
/// </summary>
public enum HUDButtons
{
	Jump,
	Left,
	Right,
	Skip,
	Use,
	Fire
}
