/*
 * Drives the in-game HUD: each frame it redraws the coin score bar and the level countdown from
 * static Registry values, and it turns touch buttons into player actions. FindUIElements looks up
 * every widget under the "GUICamera" canvas and attaches EventTrigger entries that call the
 * current Registry.player's controller or projectile. Button visibility is deferred. EnableHUD and
 * EnableButton only write m_ActiveButtons and raise m_NeedActivation, and the next Update applies
 * them. Awake must run FindUIElements before EnableHUD, because EnableHUD indexes lists that
 * FindUIElements fills.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Holoville.HOTween;

public class HUD : MonoBehaviour
{
	GameObject m_GUI;

	GameObject m_PauseButton;
	GameObject m_SkipButton;
	/// <summary>
	/// Public, but FindUIElements overwrites it with the "Inventor Button" found in the canvas.
	/// </summary>
	public GameObject m_InventorButton;
	
	GameObject m_ScorePanel;
	Text m_ScoreLabel;
	Image m_ScoreBar;
	
	GameObject m_TimePanel;
	Text m_TimeLabel;
	Image m_TimeBar;
	
	/// <summary>
	/// Seconds counted toward the level time limit. It grows only while the HUD is enabled and is
	/// never reset in this class.
	/// </summary>
	float m_ElapsedTime;
	
	/// <summary>
	/// Filled in the fixed order Jump, Left, Right, Skip, Use, Fire, and indexed elsewhere by
	/// casting HUDButtons values, so this order must line up with that enum.
	/// </summary>
	public List <GameObject> m_MovementButtons = new List <GameObject> ();
	/// <summary>
	/// Wanted visibility for each movement button, at the same index as m_MovementButtons.
	/// </summary>
	List <bool> m_ActiveButtons = new List <bool> ();
	/// <summary>
	/// Set whenever m_ActiveButtons changes. Update clears it after pushing the flags to the
	/// GameObjects.
	/// </summary>
	bool m_NeedActivation;
	
	bool m_HudEnabled = true;

	void Awake ()
	{
		FindUIElements ();
		EnableHUD (true);
	}

	void Update ()
	{
		RefreshScore ();
		RefreshTime ();

		// Applying the flags here batches any number of EnableButton/EnableHUD calls into a single
		// SetActive pass per frame.
		if (m_NeedActivation && m_MovementButtons.Count > 0)
		{
			for (int i = 0; i < m_MovementButtons.Count; i++)
				m_MovementButtons [i].SetActive (m_ActiveButtons [i]);
		
			m_NeedActivation = false;
		}
	}
	
	public bool IsHudEnabled ()
	{
		return m_HudEnabled;
	}
	
	public void EnableHUD (bool value)
	{
		m_HudEnabled = value;
		// The references are looked up again if any are missing, so calling this before or after
		// Awake still finds the panels.
		if (m_ScorePanel == null || m_TimePanel == null || m_PauseButton == null || m_InventorButton == null)
			FindUIElements ();
		
		for (int i = 0; i < m_MovementButtons.Count; i++)
			if (i != (int) HUDButtons.Skip) m_ActiveButtons [i] = value;
			
		m_NeedActivation = true;
		m_ScorePanel.SetActive (value);
		m_TimePanel.SetActive (value);
		m_PauseButton.SetActive (value);
		m_InventorButton.SetActive (value);
	}

	public void EnableButton (HUDButtons button, bool value)
	{
		m_NeedActivation = true;
		m_ActiveButtons [(int) button] = value;
	}

	void RefreshScore ()
	{
		// The float cast avoids integer division. For example, score 8 of totalScore 10 gives 0.8.
		float scorePercent = ((float) Registry.score / Registry.totalScore);
		if (scorePercent < Registry.achievementScorePercentage)
			m_ScoreLabel.color = Color.white;
		// The label reads "FULL" once every coin is collected, for example 10 of 10, and "n/total"
		// otherwise.
		if (Registry.score >= Registry.totalScore) m_ScoreLabel.text = "FULL";
		else m_ScoreLabel.text = Registry.score.ToString () + "/" + Registry.totalScore;
		
		float offset = 0.15f;
		float range = 1.0f;
		
		// Any nonzero score starts the bar at a visible 15%. For example, 0.5 becomes 0.85 * 0.5 +
		// 0.15 = 0.575, while 0 stays empty and 1 stays full.
		if (scorePercent > 0)
			scorePercent = ((range - offset) * scorePercent) + offset;
		
		m_ScoreBar.fillAmount = scorePercent;
	}
	
	void RefreshTime ()
	{
		// currentLevel must map to a Levels key in levelCompletionTimes, or the lookup throws.
		float levelTime = Registry.levelCompletionTimes [(Registry.Levels) Registry.currentLevel];
		
		if (m_HudEnabled)
			m_ElapsedTime += Time.deltaTime;
		
		// The clamp keeps the countdown at zero after overtime. For example, a 90 s limit with 30
		// s elapsed leaves 60 s.
		var remaining = System.TimeSpan.FromSeconds (Mathf.Clamp (levelTime - m_ElapsedTime, 0, float.MaxValue));

		// Wrapping the span in a DateTime lets "mm:ss" format it, so 60 s shows "01:00" and a 180
		// s limit starts at "03:00".
		var time = new System.DateTime (remaining.Ticks);
		
		m_TimeLabel.text = time.ToString ("mm:ss");
		m_TimeBar.fillAmount = m_ElapsedTime / levelTime;
		
		// This only ever clears timeBonus; Registry.Awake is where it is set back to true.
		if (m_ElapsedTime > levelTime)
			Registry.timeBonus = false;
	}

	void FindUIElements ()
	{
		m_GUI = GameObject.Find ("GUICamera");
		
		m_MovementButtons.Add (m_GUI.transform.Find ("Canvas/HUD/Jump Button").gameObject);
		m_MovementButtons.Add (m_GUI.transform.Find ("Canvas/HUD/Left Button").gameObject);
		m_MovementButtons.Add (m_GUI.transform.Find ("Canvas/HUD/Right Button").gameObject);
		m_MovementButtons.Add (m_GUI.transform.Find ("Canvas/HUD/Skip Button").gameObject);
		m_MovementButtons.Add (m_GUI.transform.Find ("Canvas/HUD/Use Button").gameObject);
		m_MovementButtons.Add (m_GUI.transform.Find ("Canvas/HUD/Fire Button").gameObject);
		
		// Adds one false flag per button added above, so every movement button is hidden until
		// EnableHUD or EnableButton sets it.
		m_ActiveButtons.AddRange (new bool [6]);

		m_InventorButton = m_GUI.transform.Find ("Canvas/HUD/Inventor Button").gameObject;
		m_PauseButton = m_GUI.transform.Find ("Canvas/HUD/Pause Button").gameObject;
		
		m_ScorePanel = m_GUI.transform.Find ("Canvas/HUD/Score Panel").gameObject;
		m_ScoreLabel = m_ScorePanel.transform.Find ("Text").GetComponent <Text> ();
		m_ScoreBar = m_ScorePanel.transform.Find ("Fill").GetComponent <Image> ();
		
		m_TimePanel = m_GUI.transform.Find ("Canvas/HUD/Time Panel").gameObject;
		m_TimeLabel = m_TimePanel.transform.Find ("Text").GetComponent <Text> ();
		m_TimeBar = m_TimePanel.transform.Find ("Fill").GetComponent <Image> ();
		
		//
		// Movement Jump
		//
		EventTrigger eventTrigger = m_MovementButtons [(int) HUDButtons.Jump].GetComponent<EventTrigger>();
		// Jump fires once on press. Release only removes the pressed tint.
		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Jump, true);
			Registry.player.GetComponent<CustomCharacterController>().Jump();
		}, EventTriggerType.PointerDown);

		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Jump, false);
		}, EventTriggerType.PointerUp);
		
		//
		// Inventor button
		//
		eventTrigger = m_InventorButton.GetComponent<EventTrigger>();
		AddEventTrigger (eventTrigger, () => {
			// Each press looks up the scene's WardrobeInventory and calls Init on it.
			FindObjectOfType <WardrobeInventory> ().Init ();
		}, EventTriggerType.PointerDown);

		//
		// Movement Use
		//
		eventTrigger = m_MovementButtons [(int) HUDButtons.Use].GetComponent<EventTrigger>();
		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Use, true);
			Registry.player.GetComponent <CustomCharacterController> ().Action ();
		}, EventTriggerType.PointerDown);
		
		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Use, false);
		}, EventTriggerType.PointerUp);
		
		//
		// Movement Fire
		//
		eventTrigger = m_MovementButtons [(int) HUDButtons.Fire].GetComponent<EventTrigger>();
		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Fire, true);
			// The "Projectile" child is looked up under whichever player is current at press time.
			Registry.player.transform.Find ("Projectile").GetComponent <Projectile> ().Throw ();
		}, EventTriggerType.PointerDown);
		
		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Fire, false);
		}, EventTriggerType.PointerUp);
		
		//
		// Movement right
		//
		eventTrigger = m_MovementButtons [(int) HUDButtons.Right].GetComponent<EventTrigger>();
		// Right sets the controller's m_Input to 1 and left sets it to -1. Up or Exit sets it back
		// to 0.
		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Right, true);
			Registry.player.GetComponent <CustomCharacterController> ().m_Input = 1;
		}, EventTriggerType.PointerDown);

		// Enter and Exit react like Down and Up, so sliding a finger onto or off the button also
		// starts or stops movement.
		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Right, true);
			Registry.player.GetComponent <CustomCharacterController> ().m_Input = 1;
		}, EventTriggerType.PointerEnter);

		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Right, false);
			Registry.player.GetComponent <CustomCharacterController> ().m_Input = 0;
		}, EventTriggerType.PointerUp);

		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Right, false);
			Registry.player.GetComponent <CustomCharacterController> ().m_Input = 0;
		}, EventTriggerType.PointerExit);
		
		//
		// Movement left
		//
		eventTrigger = m_MovementButtons [(int) HUDButtons.Left].GetComponent<EventTrigger>();
		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Left, true);
			Registry.player.GetComponent <CustomCharacterController> ().m_Input = -1;
		}, EventTriggerType.PointerDown);

		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Left, true);
			Registry.player.GetComponent <CustomCharacterController> ().m_Input = -1;
		}, EventTriggerType.PointerEnter);

		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Left, false);
			Registry.player.GetComponent <CustomCharacterController> ().m_Input = 0;
		}, EventTriggerType.PointerUp);

		AddEventTrigger (eventTrigger, () => {
			HoldingButton (HUDButtons.Left, false);
			Registry.player.GetComponent <CustomCharacterController> ().m_Input = 0;
		}, EventTriggerType.PointerExit);

		// Wide screens get 20% larger buttons. For example, 1920x1080 gives 1.78 and scales them,
		// while 1024x768 gives 1.33 and leaves them. Skip is not scaled.
		if ((float) Screen.width / Screen.height > 1.6f)
		{
			m_MovementButtons [(int) HUDButtons.Right].transform.localScale = Vector3.one * 1.2f;
			m_MovementButtons [(int) HUDButtons.Left].transform.localScale = Vector3.one * 1.2f;
			
			m_MovementButtons [(int) HUDButtons.Fire].transform.localScale = Vector3.one * 1.2f;
			
			m_MovementButtons [(int) HUDButtons.Use].transform.localScale = Vector3.one * 1.2f;
			
			m_MovementButtons [(int) HUDButtons.Jump].transform.localScale = Vector3.one * 1.2f;
			
		}
	}

	/// <summary>
	/// A pressed button is tinted 80% grey and turned back to white on release.
	/// </summary>
	void HoldingButton (HUDButtons type, bool value)
	{
		m_MovementButtons [(int) type].GetComponent <Image> ().color =
			value ? new Color (0.8f, 0.8f, 0.8f) : Color.white;
	}

	/// <summary>
	/// Wraps a parameterless action in a TriggerEvent listener that ignores the event data. It
	/// appends a new entry each time, so one EventTrigger can hold several entries, even for the
	/// same event type.
	/// </summary>
	void AddEventTrigger (EventTrigger et, UnityEngine.Events.UnityAction action, EventTriggerType triggerType)
	{
		EventTrigger.TriggerEvent trigger = new EventTrigger.TriggerEvent();

		trigger.AddListener ((eventData) => action ());
		EventTrigger.Entry entry = new EventTrigger.Entry() { callback = trigger, eventID = triggerType };
		
		et.triggers.Add(entry);
	}
}
