/*
 * Slides the "ForParents" dialog from the intro HUD in and out with the same anchor tween as the
 * other dialogs, and exposes m_DialogOpened so character selection can ignore touches while it is
 * shown. Start wires the dialog's exit button to close it.
 */
using UnityEngine;
using UnityEngine.UI;

public class IntroForParents : MonoBehaviour
{
	#region VARIABLES

	// About level dialog
	[HideInInspector]
	public GameObject m_Dialog;

	[HideInInspector]
	public bool m_DialogOpened;

	#endregion

	#region MONOBEHAVIOUR

	void Start()
	{
		m_Dialog = GetComponent<IntroHUD>().m_MainUI.transform.Find("ForParents").gameObject;

		// Exit button
		Button button = m_Dialog.transform.Find("Exit").GetComponent<Button>();
		button.onClick.RemoveAllListeners();
		button.onClick.AddListener(delegate { OpenDialog(false); });
	}

	#endregion

	#region PUBLIC METHODS

	public void OpenDialog(bool value)
	{
		// The flag changes at once, before the slide animation finishes.
		m_DialogOpened = value;
		SoundsManager.Instance.PlayBtnClick();
		// On opening, the content is scrolled back to the top, since 1 is the top in normalized
		// scroll position.
		if(value) m_Dialog.transform.Find("Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

		// Open or close dialog
		TweenAnchorPosition dialogTween = m_Dialog.GetComponent<TweenAnchorPosition>();
		dialogTween.from = value ? new Vector3(0,1536,0) : Vector3.zero;
		dialogTween.to = value ? Vector3.zero : new Vector3(0,1536,0);
		dialogTween.Reset();
		dialogTween.enabled = true;

		// If Open
		if(value) m_Dialog.SetActive(true);
		else dialogTween.onFinished = delegate() { m_Dialog.SetActive(false);};
	}

	#endregion
}
