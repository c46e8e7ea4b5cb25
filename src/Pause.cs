/*
 * Runs the pause dialog. Start looks up the dialog's widgets and wires all of its buttons.
 * ShowDialog freezes or resumes game time, resets the dialog to its main page, and slides the
 * panel on or off screen. The graphics page switches between two Unity quality levels and mirrors
 * the choice in Registry.currentQuality.
 */
using UnityEngine;
using UnityEngine.UI;
using Holoville.HOTween;

public class Pause : MonoBehaviour
{
	GameObject m_Dialog;

	GameObject m_PauseElements;
	GameObject m_OptionsElements;
	public GameObject pauseLevelName;
	
	Button m_ContinueButton;
	Button m_PauseButton;
	Button m_ResetButton;
	Button m_GraphicsButton;
	Button m_HomeButton;

	Button m_LowGraphicsButton;
	Button m_HighGraphicsButton;

	Button m_BackToPause;

	void Start ()
	{
		FindUIElements ();
	}
	
	/// <summary>
	/// Static, so other scripts can read the pause state without a reference; ShowDialog sets it.
	/// </summary>
	public static bool IsPaused;
	
	public void ShowDialog (bool value)
	{
		if (value && Registry.currentLevel == (int) Registry.Levels.SACHTA)
		{
			// In the SACHTA level the talking-heads audio is paused by hand; the Continue button
			// resumes it.
			FindObjectOfType <SachtaScene> ().talkingHeads.GetComponent <AudioSource> ().Pause ();
		}
		IsPaused = value;
		
		// A scale of 0 stops scaled game time while the dialog is open.
		Time.timeScale = value ? 0 : 1;
		// visualOnly only syncs the toggle images with the stored quality, without changing
		// settings or auto-quality.
		EnableHighQuality (Registry.currentQuality == 1, true);
		
		ShowSettings (false);
		
		RectTransform rt = m_Dialog.GetComponent <RectTransform> ();
		
		Vector2 endPosition = value ? Vector2.zero : new Vector2 (0, 1500.0f);
		
		// Killing any running tween first stops an opening and a closing slide from fighting over
		// the position.
		HOTween.Kill (rt);
		// Time-scale-independent updating lets this 1-second slide run even though timeScale was
		// just set to 0. Hidden means 1500 units above the anchor.
		HOTween.To (rt, 1, new TweenParms ().Prop ("anchoredPosition", endPosition).UpdateType (UpdateType.TimeScaleIndependentUpdate));



		// Levels are stored 0-based, so currentLevel 0 shows "Level 1".
		pauseLevelName.GetComponent <Text> ().text = "Level " + (Registry.currentLevel+1).ToString (); 
			
			
		m_Dialog.transform.parent.Find ("HALFFADER").gameObject.SetActive (value);
	}

	public void EnableHighQuality (bool value, bool visualOnly = false)
	{
		// A manual choice turns off automatic quality switching.
		if (Main.m_Instance != null && !visualOnly)
			Main.m_Instance.Get <QualitySettingsController> ().m_AutoQuality = false;

		// The four images act as a two-way toggle. High shows HighOn and LowOff; low shows HighOff
		// and LowOn.
		m_OptionsElements.transform.Find ("HighOff").gameObject.SetActive (!value);
		m_OptionsElements.transform.Find ("HighOn").gameObject.SetActive (value);
		m_OptionsElements.transform.Find ("LowOff").gameObject.SetActive (value);
		m_OptionsElements.transform.Find ("LowOn").gameObject.SetActive (!value);

		if (!visualOnly)
		{
			QualitySettings.SetQualityLevel (value ? 1 : 0, true);
			Registry.currentQuality = value ? 1 : 0;
		}
	}
	
	public void RestartLevel ()
	{
		Main.m_Intro = false;
		// Closing the dialog first puts timeScale back to 1 before the scene reloads.
		ShowDialog (false);
		Application.LoadLevel (Application.loadedLevel);
	}
	
	public void LoadMenu ()
	{
		Main.m_Intro = false;
		ShowDialog (false);
		// ShowDialog(false) has just set timeScale to 1, so it is set back to 0 and the game stays
		// frozen while BaseScene loads the menu.
		Time.timeScale = 0;
		
		Registry.scene.GetComponent <BaseScene> ().LoadMenu ();
	}
	
	public void ShowSettings (bool value)
	{
		m_PauseElements.SetActive (!value);
		m_OptionsElements.SetActive (value);
	}

	#region privates

	void FindUIElements ()
	{
		m_Dialog = GameObject.Find ("GUICamera").transform.Find ("Canvas/Pause").gameObject;
			
		m_PauseElements = m_Dialog.transform.Find ("PauseElements").gameObject;
		m_OptionsElements = m_Dialog.transform.Find ("GraphicsElements").gameObject;
		
		pauseLevelName = m_PauseElements.transform.Find ("Level").gameObject;

		m_ContinueButton =	m_PauseElements.transform.Find ("Continue").GetComponent <Button> ();
		m_ResetButton =		m_PauseElements.transform.Find ("Replay").GetComponent <Button> ();
		m_GraphicsButton =	m_PauseElements.transform.Find ("Graphics").GetComponent <Button> ();
		m_HomeButton =		m_PauseElements.transform.Find ("Menu").GetComponent <Button> ();
		
		// The pause button lives in the HUD, a sibling of the dialog, and opens it.
		m_PauseButton = m_Dialog.transform.parent.Find ("HUD/Pause Button").GetComponent <Button> ();
		
		m_LowGraphicsButton = m_OptionsElements.transform.Find ("ButtonLow").GetComponent <Button> ();
		m_HighGraphicsButton = m_OptionsElements.transform.Find ("ButtonHigh").GetComponent <Button> ();
		
		m_BackToPause = m_OptionsElements.transform.Find ("Back").GetComponent <Button> ();
		
		m_PauseButton.onClick.AddListener (() => {
			ShowDialog (true);
		});
		
		m_ContinueButton.onClick.AddListener (() => {
			if (Registry.currentLevel == (int) Registry.Levels.SACHTA)
			{
				FindObjectOfType <SachtaScene> ().talkingHeads.GetComponent <AudioSource> ().UnPause ();
			}
			ShowDialog (false);
		});
		
		m_ResetButton.onClick.AddListener (() => {
			RestartLevel ();
		});
		
		m_HomeButton.onClick.AddListener (() => {
			LoadMenu ();
		});
		
		m_GraphicsButton.onClick.AddListener (() => {
			ShowSettings (true);
		});
		
		m_HighGraphicsButton.onClick.AddListener (() => {
			EnableHighQuality (true);
		});
		
		m_LowGraphicsButton.onClick.AddListener (() => {
			EnableHighQuality (false);
		});
		
		m_BackToPause.onClick.AddListener (() => {
			ShowSettings (false);
		});
	}

	#endregion
}
