using UnityEngine;

/// <summary>
/// The device's back button: remembers which view it returns to; with none set, it opens the menu's quit dialog.
/// </summary>
public class BackButtonListener : MonoBehaviour
{
	public enum ViewState
	{
		NotSet
	}

	public static ViewState m_ReturnState = ViewState.NotSet;
	public static object m_ReturnParam;

	public static void SetBackReturnState(ViewState state, object param = null)
	{
		m_ReturnState = state;
		m_ReturnParam = param;
	}

	void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape) && m_ReturnState == ViewState.NotSet)
		{
			IntroHUD hud = GetComponent<IntroHUD>();
			hud.CustomDialogShow(hud.m_QuitGameDialog, true);
		}
	}
}
