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
		Button _btn = m_Dialog.transform.Find("Exit").GetComponent<Button>();
		_btn.onClick.RemoveAllListeners();
		_btn.onClick.AddListener(delegate { OpenDialog(false); });
	}

	#endregion

	#region PUBLIC METHODS

	public void OpenDialog(bool value)
	{
		m_DialogOpened = value;
		SoundsManager.Instance.PlayBtnClick();
		if(value) m_Dialog.transform.Find("Scroll View").GetComponent<ScrollRect>().verticalNormalizedPosition = 1;

		// Open or close dialog
		TweenAnchorPosition _tap = m_Dialog.GetComponent<TweenAnchorPosition>();
		_tap.from = value ? new Vector3(0,1536,0) : Vector3.zero;
		_tap.to = value ? Vector3.zero : new Vector3(0,1536,0);
		_tap.Reset();
		_tap.enabled = true;

		// If Open
		if(value) m_Dialog.SetActive(true);
		else _tap.onFinished = delegate() { m_Dialog.SetActive(false);};
	}

	#endregion
}
