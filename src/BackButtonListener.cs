using UnityEngine;

/// <summary>
/// Remembers which view the device's back button returns to.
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
}
