using UnityEngine;

/// <summary>
/// Raises the graphics quality one step after a level while the player has not chosen a quality
/// in the pause menu (which clears m_AutoQuality).
/// </summary>
public class QualitySettingsController : GameComponent
{
	public bool m_AutoQuality = true;

	public QualitySettingsController() : base()
	{
	}

	public void TryIncQualityAfterLvl()
	{
		if (m_AutoQuality && QualitySettings.GetQualityLevel() < 1)
			QualitySettings.SetQualityLevel(QualitySettings.GetQualityLevel() + 1, true);
	}
}
