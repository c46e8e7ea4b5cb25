/*
 * Holds the HUD off while a cutscene runs and wires its skip button. Init must run before Update,
 * which uses m_HUD. Both skip paths log the first completion per level to analytics once, via a
 * PlayerPrefs key, then fade the scene with the delegate from SetSkipDelegate.
 */
using UnityEngine;
using UnityEngine.UI;

public class CutScene : MonoBehaviour {

	private Button m_SkipButton;
	private HUD m_HUD;
	private UITweener.OnFinished m_Action;
	private bool m_Ended;

	public void Init ()
	{
		m_HUD = GameObject.FindObjectOfType<HUD>();
		InitSkipButton();
	}

	private void InitSkipButton ()
	{
		m_SkipButton =	m_HUD.m_MovementButtons[(int)HUDButtons.Skip].GetComponent<Button>();
		if (m_SkipButton == null) return;
		// Clearing the listeners keeps repeated wiring from stacking handlers. The m_Ended guard
		// makes clicks after the end do nothing.
		m_SkipButton.onClick.RemoveAllListeners();
		m_SkipButton.onClick.AddListener(() => {
			if (!m_Ended)
			{
				SkipCutSceneButton();
				EnableSkipButton(0);
			}
		});
	}
	
	void Update ()
	{
		// The button is looked up again every frame until it is found.
		if(m_SkipButton == null)
		{			
			InitSkipButton();
		}
		
		if (m_HUD.IsHudEnabled())
		{
			m_HUD.EnableHUD(false);
		}
	}

	public void SkipCutSceneButton ()
	{
		if (!PlayerPrefs.HasKey("CutSceneInLevel" + Registry.currentLevel))
		{
			// true marks a skip from the button; SkipCutScene reports false.
			Main.m_Instance.Get<Analitics>().FinishedCutScene(true);
			PlayerPrefs.SetInt("CutSceneInLevel" + Registry.currentLevel, 1);
		}
		Registry.scene.GetComponent<BaseScene>().FadeIn(m_Action, false);
		m_Ended = true;
	}
	public void SkipCutScene ()
	{
		if (!PlayerPrefs.HasKey("CutSceneInLevel" + Registry.currentLevel))
		{
			Main.m_Instance.Get<Analitics>().FinishedCutScene(false);
			PlayerPrefs.SetInt("CutSceneInLevel" + Registry.currentLevel, 1);
		}
		EnableSkipButton(0);
		Registry.scene.GetComponent<BaseScene>().FadeIn(m_Action, false);
		m_Ended = true;
	}

	public void EnableSkipButton (int value)
	{
		GameObject.FindObjectOfType<HUD>().EnableButton (HUDButtons.Skip , value == 1);
	}

	public void SetSkipDelegate (UITweener.OnFinished action)
	{
		m_Action = action;
	}
}
