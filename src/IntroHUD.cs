/*
 * Drives the intro screen's HUD. It looks up buttons and dialogs under m_MainUI by child name,
 * binds their click handlers, and chooses which purchase button to show from the saved ad-removal
 * flag and the billing mode that MonetizationData reports. Start restores that flag from
 * PlayerPrefs, finds the elements if needed, then either opens the rate dialog or resets the
 * fader. Every dialog opens and closes through CustomDialogShow, which tweens the dialog, fades a
 * shared FADER overlay and toggles the character-selection buttons. Purchases go through
 * GameBilling, and a successful buy calls OnAdsRemoved, which saves the flag and hides both
 * purchase buttons.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class IntroHUD : MonoBehaviour {

	public GameObject m_MainUI;

	private GameObject m_SelectButton;
	private GameObject m_EnergyButton;
	private GameObject m_RemoveAdsButton;
	private GameObject m_UnlockFullButton;
	private GameObject m_PlayButton;
	private GameObject m_ForParentsButton;
	private GameObject m_RestorePurchaseButton;
	public GameObject m_RateGameDialog;
	public GameObject m_QuitGameDialog;
	public GameObject m_NoInternetDialog;
	public GameObject m_UnlockFullDialog;

	void Start() {
		// PlayerPrefs is read only while the flag is false, so a true value already set this
		// session is kept. OnAdsRemoved writes 1 under the same key.
		if (!Registry.RemovedAds) {
			Registry.RemovedAds = PlayerPrefs.GetInt ("RemovedAds", 0) == 1;
		}
		Debug.Log(Registry.RemovedAds);
		// EnableHUDElements can run FindUIElements before Start does, so the lookup is skipped
		// when these fields are already filled.
		if (m_SelectButton == null || m_EnergyButton == null || m_RemoveAdsButton == null) {
			FindUIElements ();
		}

		// Destroys the first StandaloneInputModule found in the scene, if there is one, so the
		// EventSystem stops using it for input.
		StandaloneInputModule standaloneInputModule = FindObjectOfType<StandaloneInputModule>();
		if(standaloneInputModule != null) {
			Destroy(standaloneInputModule);
		}

		// Every fifth level (nextLevelNr 5, 10, 15) opens the rate dialog. Zero is excluded even
		// though 0 % 5 is 0. Otherwise CustomDialogShow(null, false) only fades the overlay out
		// and re-enables the character buttons.
		Debug.Log(Settings.nextLevelNr);
		//show rate dialog after 5 level
		if (Settings.nextLevelNr != 0 && Settings.nextLevelNr % 5 == 0) {
			RateGameDialogShow ();
		} else {
			CustomDialogShow (null, false);
		}

		// Quality is raised only after at least one level has been played.
		if(Settings.nextLevelNr > 0)
			Main.m_Instance.Get<QualitySettingsController>().TryIncQualityAfterLvl();

		// Billing mode is applied here only when the data is ready. SetBillingModeButton offers
		// the same step to static callers.
		if (Main.m_Instance.Get<MonetizationData>().IsDataReady())
		{
			TrySetBillingModeAdvanced();
		}
	}


	/// <summary>
	/// Finds the scene's IntroHUD and applies billing mode only once FindUIElements has filled both
	/// purchase buttons, because TrySetBillingModeAdvanced dereferences them.
	/// </summary>
	public static void SetBillingModeButton()
	{
		Debug.Log((Main.m_Instance.Get<MonetizationData>().IsBillingModeAdvanced()));
		IntroHUD tmp = FindObjectOfType<IntroHUD>();
		if(tmp && tmp.m_RemoveAdsButton && tmp.m_UnlockFullButton)
		{
			tmp.TrySetBillingModeAdvanced();
		}
		
	}

	/// <summary>
	/// At most one purchase button ends up active. Remove-ads shows in basic billing mode,
	/// unlock-full shows in advanced mode, and neither shows once ads are removed. Afterwards the
	/// player icon and coin label are refreshed.
	/// </summary>
	public void  EnableHUDElements(bool value){
		if (m_SelectButton == null || m_EnergyButton == null || m_RemoveAdsButton == null) {
			FindUIElements ();
		}
		m_SelectButton.SetActive (value);
		m_EnergyButton.SetActive (value);
		if(!Registry.RemovedAds && !  Main.m_Instance.Get<MonetizationData>().IsBillingModeAdvanced())
			m_RemoveAdsButton.SetActive (value);
		else
			m_RemoveAdsButton.SetActive (false);

		if(!Registry.RemovedAds && Main.m_Instance.Get<MonetizationData>().IsBillingModeAdvanced())
			m_UnlockFullButton.SetActive (value);
		else
			m_UnlockFullButton.SetActive (false);

		RefreshPlayerIcon ();
		RefreshEnergyCount ();
	}

	public void EnablePlayButton(bool value) {
		m_PlayButton.SetActive (value);
	}

	/// <summary>
	/// Children are resolved by exact name, and a missing one throws at .gameObject. Each handler
	/// list is cleared before a listener is added, so calling this again does not stack duplicate
	/// handlers.
	/// </summary>
	void FindUIElements() {
		//find UI elements
		m_RestorePurchaseButton = m_MainUI.transform.Find ("RestoreButton").gameObject;
		m_SelectButton = m_MainUI.transform.Find ("SelectButton").gameObject;
		m_EnergyButton = m_MainUI.transform.Find ("EnergyButton").gameObject;
		m_RemoveAdsButton = m_MainUI.transform.Find ("RemoveAdsButton").gameObject;

		if (Registry.RemovedAds){
			m_RemoveAdsButton.SetActive(false);
		}

		// In advanced mode the purchase button opens the unlock-full dialog instead of buying
		// directly.
		m_UnlockFullButton = m_MainUI.transform.Find("RemoveAdsButton (modeB)").gameObject;
		Button button_UnlockAll = m_UnlockFullButton.GetComponent<Button>();
		button_UnlockAll.onClick.RemoveAllListeners();
		button_UnlockAll.onClick.AddListener(delegate
		                                     {
			UnlockFullDialogShow(true);
		});

		m_PlayButton = m_MainUI.transform.Find ("PlayButton").gameObject;
		m_ForParentsButton = m_MainUI.transform.Find ("ForParentsButton").gameObject;

		Button btnPlay = m_PlayButton.GetComponent<Button>();
		btnPlay.onClick.RemoveAllListeners();
		btnPlay.onClick.AddListener(GoToMap);

		Button btnSelect = m_SelectButton.GetComponent<Button>();
		btnSelect.onClick.RemoveAllListeners();
		btnSelect.onClick.AddListener(GoToCharacterSelection);

		Button btnForParents = m_ForParentsButton.GetComponent<Button>();
		btnForParents.onClick.RemoveAllListeners();
		btnForParents.onClick.AddListener(()=>{
			SoundsManager.Instance.PlayBtnClick();
			GetComponent<IntroForParents>().OpenDialog(true);
		});

		Button btnRemoveAds = m_RemoveAdsButton.GetComponent<Button>();
		btnRemoveAds.onClick.RemoveAllListeners();
		btnRemoveAds.onClick.AddListener(RemoveAds);

		Button btnRestore = m_RestorePurchaseButton.GetComponent<Button>();
		btnRestore.onClick.RemoveAllListeners();
		btnRestore.onClick.AddListener(RestorePurchase);

		// Dialogs
		m_RateGameDialog = m_MainUI.transform.Find ("Rate game").gameObject;
		m_QuitGameDialog = m_MainUI.transform.Find ("Quit Game").gameObject;
		m_NoInternetDialog = m_MainUI.transform.Find ("Internet connection").gameObject;
		m_UnlockFullDialog = m_MainUI.transform.Find("BuyFullGame (modeB)").gameObject;

		// Opens the platform store page, then slides the rate dialog out.
		Button btnRate = m_RateGameDialog.transform.Find ("PlayRandomButton (1)").GetComponent<Button>();
		btnRate.onClick.RemoveAllListeners();
		btnRate.onClick.AddListener(()=>{
			ShowRateSystemDialog();
			RateGameDialogShow(false);
		});
		
		Button btnBackRate = m_RateGameDialog.transform.Find ("PauseElements/Back").GetComponent<Button>();
		btnBackRate.onClick.RemoveAllListeners();
		btnBackRate.onClick.AddListener(()=>{
			RateGameDialogShow(false);
		});

		// In the quit dialog, Yes exits the application and No only closes the dialog.
		Button btnYes = m_QuitGameDialog.transform.Find ("ClaimButton").GetComponent<Button>();
		btnYes.onClick.RemoveAllListeners();
		btnYes.onClick.AddListener(()=>{
			Application.Quit ();
		});

		Button btnNo = m_QuitGameDialog.transform.Find ("ClaimButton (1)").GetComponent<Button>();
		btnNo.onClick.RemoveAllListeners();
		btnNo.onClick.AddListener(()=>{
			CustomDialogShow(m_QuitGameDialog, false);
		});

		Button btnBackNoInternet = m_NoInternetDialog.transform.Find ("ClaimButton (1)").GetComponent<Button>();
		btnBackNoInternet.onClick.RemoveAllListeners();
		btnBackNoInternet.onClick.AddListener(()=>{
			CustomDialogShow(m_NoInternetDialog, false);
		});

		Button btnUnlockFull = m_UnlockFullDialog.transform.Find ("PlayRandomButton (2)").GetComponent<Button>();
		btnUnlockFull.onClick.RemoveAllListeners();
		btnUnlockFull.onClick.AddListener(()=>{
			// Buying the full version reuses OnAdsRemoved, so it also sets the RemovedAds flag and
			// hides both purchase buttons.
			GameBilling.GetBillingService().BuyFullVersion(OnAdsRemoved);
		});

		Button btnBackUnlockFull = m_UnlockFullDialog.transform.Find ("Back (1)").GetComponent<Button>();
		btnBackUnlockFull.onClick.RemoveAllListeners();
		btnBackUnlockFull.onClick.AddListener(()=>{
			UnlockFullDialogShow(false);
		});

		// The restore button stays hidden, because nothing in this class activates it again.
		m_RestorePurchaseButton.SetActive (false);
	}

	/// <summary>
	/// Opens the store page on Android and iOS. On any other platform it saves RateDisabled, so
	/// RateGameDialogShow refuses to show the dialog from then on.
	/// </summary>
	private static void ShowRateSystemDialog()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
			Application.OpenURL("market://details?id=com.example.game");
		}
		else
			if(Application.platform == RuntimePlatform.IPhonePlayer)
			{
				Application.OpenURL("http://itunes.apple.com/WebObjects/MZStore.woa/wa/viewContentsUserReviews?id=APP_ID_PLACEHOLDER&pageNumber=0&sortOrdering=2&type=Purple+Software&mt=8");
			}
			else
			{
				PlayerPrefs.SetInt("RateDisabled", 1);//disable rate for other platform
			}
	}

	public void RateGameDialogShow(bool show = true) {

		// Only showing is blocked; a hide request still runs so an open dialog can close.
		if(show && PlayerPrefs.GetInt("RateDisabled", 0) == 1)
		{// do not display rate dialog
			return;
		}
		Transform rateDialogPlayers = m_RateGameDialog.transform.Find("Characters (1)");
		// Only the child whose index equals active_player_id is shown. An id outside the child
		// range hides them all.
		for (int i = 0; i < rateDialogPlayers.childCount; i++)
		{
			rateDialogPlayers.GetChild(i).gameObject.SetActive(i == Registry.active_player_id);
		}
		
		CustomDialogShow(m_RateGameDialog, show);
	}	
	
	/// <summary>
	/// Returns without any dialog when billing is unavailable. Otherwise it fills the price label,
	/// slides the dialog in, and after one second starts the sound and the Spin animation.
	/// </summary>
	public IEnumerator UnlockFullDialgoShow()
	{	
		if (!GameBilling.GetBillingService().IsBillingAvailable()) {
			yield break;
		}

		((Text)m_UnlockFullDialog.transform.Find("GraphicsElements/LabelPrice").GetComponent<Text>()).text = "Now just " + GameBilling.GetBillingService().GetUnlockFullPrice(); 
		CustomDialogShow(m_UnlockFullDialog, true);

		yield return new WaitForSeconds(1f);
		m_UnlockFullDialog.GetComponent<AudioSource>().Play();
		m_UnlockFullDialog.transform.Find("Player0 (1)").GetComponent<Animator>().SetTrigger("Spin");

	}

	/// <summary>
	/// Closing stops the sound and triggers Stop before the dialog tweens out.
	/// </summary>
	public void UnlockFullDialogShow(bool show)
	{
		if(show)
			StartCoroutine(UnlockFullDialgoShow());
		else
		{
			m_UnlockFullDialog.GetComponent<AudioSource>().Stop();
			m_UnlockFullDialog.transform.Find("Player0 (1)").GetComponent<Animator>().SetTrigger("Stop");
			CustomDialogShow(m_UnlockFullDialog, false);
		}
	}

	/// <summary>
	/// A null dialog runs only the fader part. Hiding an unlock dialog that is already inactive is
	/// skipped, because the dialog is otherwise activated first so its tween can play in either
	/// direction.
	/// </summary>
	public void CustomDialogShow(GameObject dialog, bool show = true) {
		if (dialog) {
			if(dialog == m_UnlockFullDialog && !show && !dialog.activeSelf)	
				return;
			dialog.SetActive (true);
			dialog.GetComponent<TweenAnchorPosition> ().enabled = true;
			dialog.GetComponent<TweenAnchorPosition> ().Play (show);
			dialog.GetComponent<TweenAnchorPosition> ().Reset ();
		}

		// While a dialog is shown, the fader blocks clicks and the character buttons are disabled.
		// On hide the fade waits 0.5 s, and the fader plays in the opposite direction to the
		// dialog.
		TweenTextColor fader = m_MainUI.transform.Find ("FADER").GetComponent<TweenTextColor>();
		fader.GetComponent<CanvasGroup>().blocksRaycasts = show;
		GetComponent<IntroCharacterSelection> ().EnableButtons (!show);

		fader.enabled = true;
		fader.delay = show ? 0f : 0.5f;
		fader.duration = 1f;
		fader.from = new Color (0, 0, 0, 0.5f);
		fader.Play (!show);
		fader.Reset ();
	}

	void RefreshPlayerIcon()
	{
		// Expects exactly three children named Player0 to Player2, one per character id.
		for(int i=0;i<3;i++)
			m_SelectButton.transform.Find("Player" + i).gameObject.SetActive(Registry.active_player_id == i);
	}

	public void RefreshEnergyCount() {
		// The energy label shows the collected coin count.
		m_EnergyButton.transform.Find("Text").GetComponent<Text>().text = Registry.collectedCoins.ToString();
	}

	/// <summary>
	/// Ignored while the for-parents dialog is open. Otherwise it switches to the map, shows the
	/// HUD and hides the play button.
	/// </summary>
	void GoToMap() {
		if (GetComponent<IntroForParents> ().m_DialogOpened) {
			return;
		}
		SoundsManager.Instance.PlayBtnClick();
		GetComponent<IntroAnimationController>().EnableMap(true);
		EnableHUDElements (true);
		EnablePlayButton (false);
	}

	/// <summary>
	/// The reverse of GoToMap: it returns to character selection and shows the play button again.
	/// </summary>
	void GoToCharacterSelection() {
		if (GetComponent<IntroForParents> ().m_DialogOpened) {
			return;
		}
		SoundsManager.Instance.PlayBtnClick();
		GetComponent<IntroAnimationController>().EnableMap(false);
		EnableHUDElements (false);
		EnablePlayButton (true);
	}

	/// <summary>
	/// When billing is unavailable, the no-internet dialog is shown instead of starting a restore.
	/// </summary>
	void RestorePurchase(){
		if (GetComponent<IntroForParents> ().m_DialogOpened) {
			return;
		}
		SoundsManager.Instance.PlayBtnClick();
		if (!GameBilling.GetBillingService().IsBillingAvailable()) {
			CustomDialogShow(m_NoInternetDialog, true);
			return;
		}
		GameBilling.GetBillingService().RestorePurchases();
		Debug.Log ("Restore");
	}

	/// <summary>
	/// Same availability check as RestorePurchase, followed by the remove-ads purchase.
	/// </summary>
	void RemoveAds(){
		if (GetComponent<IntroForParents> ().m_DialogOpened) {
			return;
		}
		SoundsManager.Instance.PlayBtnClick();
		if (!GameBilling.GetBillingService().IsBillingAvailable()) {
			CustomDialogShow(m_NoInternetDialog, true);
			return;
		}
		GameBilling.GetBillingService().BuyRemoveAds(OnAdsRemoved);
		Debug.Log ("RemoveAds");
	}

	/// <summary>
	/// Purchase callback. It needs FindUIElements to have filled both buttons. In advanced mode it
	/// also closes the unlock-full dialog.
	/// </summary>
	public void OnAdsRemoved()
	{
		Registry.RemovedAds = true;
		PlayerPrefs.SetInt("RemovedAds", 1);
		m_RemoveAdsButton.SetActive (false);
		m_UnlockFullButton.SetActive (false);
		
		if(Main.m_Instance && Main.m_Instance.Get<MonetizationData>().IsBillingModeAdvanced())
		{
			UnlockFullDialogShow(false);
		}
	}


	/// <summary>
	/// Basic mode leaves the buttons unchanged. Advanced mode hides remove-ads and shows
	/// unlock-full unless ads are already removed.
	/// </summary>
	public void TrySetBillingModeAdvanced()
	{
		Debug.Log("TrySetBillingModeAdvanced");// for test billing mode
		if (Main.m_Instance.Get<MonetizationData>().IsBillingModeAdvanced())
		{
			m_RemoveAdsButton.SetActive(false);
			m_UnlockFullButton.SetActive(true && !Registry.RemovedAds);
		}
	}
}
