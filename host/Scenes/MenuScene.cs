/*
 * The menu scene, menu_mishkas (also "menu"): Main (the game's start), SoundsManager with its clips,
 * the menu scripts on one object (IntroHUD, IntroMap, IntroBuyLevel, IntroForParents, BackButtonListener,
 * IntroCharacterSelection, IntroAnimationController), the three children to tap with the intro clip, the titles with
 * their terms, the main camera, the menu UI (buttons, dialogs, FADER) and the world map (29 level
 * anchors, the level button the map copies, the pin), and the EventSystem.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using I2.Loc;

public static partial class Scenes
{
	// The characters in the order of Registry.active_player_id.
	static readonly string[] s_MenuChildNames = { "Sara", "Oscar", "Kai" };

	static void Menu()
	{
		GameObject main = Build.Obj("Main", null);
		main.AddComponent<Main>();

		GameObject sounds = Build.Obj("SoundsManager", null, typeof(AudioSource));
		SoundsManager soundsManager = sounds.AddComponent<SoundsManager>();
		soundsManager.btnClick = Build.Clip("btn_click", 0.3f);
		soundsManager.menu = Build.Clip("menu_music", 60f);
		soundsManager.m_IntroPlayers = new AudioClip[3];
		for (int i = 0; i < 3; i++)
			soundsManager.m_IntroPlayers[i] = Build.Clip("intro_" + s_MenuChildNames[i], 2.5f);

		GameObject camera = Build.Obj("Main Camera", null, typeof(Camera), typeof(Animator));
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 1f, -10f);

		GameObject environment = Build.Obj("Environment", null);

		// The children to tap: BotCtrlMenu brings its Rigidbody, Animator and CapsuleCollider.
		GameObject children = Build.Obj("Children", null, typeof(Animation));
		Collider[] childColliders = new Collider[3];
		Animator[] childAnimators = new Animator[3];
		GameObject[] marks = new GameObject[3];
		GameObject[] helpArrows = new GameObject[3];
		for (int i = 0; i < 3; i++)
		{
			GameObject child = Build.Obj("Child" + i, children);
			child.transform.localPosition = new Vector3(-2f + 2f * i, 0f, 0f);
			child.AddComponent<BotCtrlMenu>();
			TitlesController title = child.AddComponent<TitlesController>();
			title.m_titleIdOnTrigger = 2 + i;
			childColliders[i] = child.GetComponent<CapsuleCollider>();
			childAnimators[i] = child.GetComponent<Animator>();
			marks[i] = Build.Obj("Mark", child);
			helpArrows[i] = Build.Obj("HelpArrow", child);
		}

		// The titles: the term source and the overlay that shows a title (its first child).
		GameObject titles = Build.Obj("Titles", null);
		LanguageSource source = titles.AddComponent<LanguageSource>();
		for (int i = 0; i < 3; i++)
			source.mTerms.Add(new TermData { Term = "Intro/" + s_MenuChildNames[i], Languages = new[] { "Hi! I am " + s_MenuChildNames[i] + "." } });
		TitlesIntroUIController titlesUI = titles.AddComponent<TitlesIntroUIController>();
		GameObject titlesCanvas = Build.UI("TitlesCanvas", titles, typeof(Canvas));
		titlesCanvas.SetActive(false);
		titlesUI.m_TitlesCanvas = titlesCanvas;
		titlesUI.m_TitlesText = Build.UI("TitleText", titlesCanvas, typeof(Text)).GetComponent<Text>();
		titlesUI.m_widthRegular = 1800f;
		titlesUI.m_widthReduced = 1200f;

		GameObject mainUI = MenuUI();
		GameObject mapUI = MapUI();

		Build.Obj("EventSystem", null, typeof(EventSystem), typeof(StandaloneInputModule));

		// The menu scripts, on one object, as they find each other with GetComponent.
		GameObject intro = Build.Obj("Intro", null);
		IntroHUD hud = intro.AddComponent<IntroHUD>();
		hud.m_MainUI = mainUI;
		IntroMap map = intro.AddComponent<IntroMap>();
		map.m_MapUI = mapUI;
		intro.AddComponent<IntroBuyLevel>();
		intro.AddComponent<IntroForParents>();
		intro.AddComponent<BackButtonListener>();
		IntroCharacterSelection selection = intro.AddComponent<IntroCharacterSelection>();
		selection.m_Buttons = childColliders;
		selection.m_ActiveMarks = marks;
		selection.m_HelpArrows = helpArrows;
		IntroAnimationController animation = intro.AddComponent<IntroAnimationController>();
		animation.m_CameraAnimator = camera.GetComponent<Animator>();
		animation.m_PlayerAnimators = childAnimators;
		animation.m_MovementAnimator = children.GetComponent<Animation>();
		animation.m_Environment = environment;
		children.AddComponent<IntroClip>().selection = selection;
	}

	// The menu's UI (IntroHUD.m_MainUI): HUD buttons, the dialogs and the FADER.
	static GameObject MenuUI()
	{
		GameObject ui = Build.UI("MenuUI", null, typeof(Canvas));

		Build.UI("RestoreButton", ui, typeof(Image), typeof(Button));
		GameObject select = Build.UI("SelectButton", ui, typeof(Image), typeof(Button));
		for (int i = 0; i < 3; i++)
			Build.UI("Player" + i, select, typeof(Image));
		select.SetActive(false);
		GameObject energy = Build.UI("EnergyButton", ui, typeof(Image), typeof(Button));
		Build.UI("Text", energy, typeof(Text));
		energy.SetActive(false);
		Build.UI("RemoveAdsButton", ui, typeof(Image), typeof(Button)).SetActive(false);
		Build.UI("RemoveAdsButton (modeB)", ui, typeof(Image), typeof(Button)).SetActive(false);
		Build.UI("PlayButton", ui, typeof(Image), typeof(Button)).SetActive(false);
		Build.UI("ForParentsButton", ui, typeof(Image), typeof(Button));

		GameObject rate = Dialog("Rate game", ui);
		Build.UI("PlayRandomButton (1)", rate, typeof(Image), typeof(Button));
		Build.UI("Back", Build.UI("PauseElements", rate), typeof(Image), typeof(Button));
		GameObject rateCharacters = Build.UI("Characters (1)", rate);
		for (int i = 0; i < 3; i++)
			Build.UI("Character" + i, rateCharacters, typeof(Image));

		GameObject quit = Dialog("Quit Game", ui);
		Build.UI("ClaimButton", quit, typeof(Image), typeof(Button));
		Build.UI("ClaimButton (1)", quit, typeof(Image), typeof(Button));

		GameObject internet = Dialog("Internet connection", ui);
		Build.UI("ClaimButton (1)", internet, typeof(Image), typeof(Button));

		GameObject full = Dialog("BuyFullGame (modeB)", ui);
		full.AddComponent<AudioSource>().clip = Build.Clip("unlock_full", 3f);
		Build.UI("PlayRandomButton (2)", full, typeof(Image), typeof(Button));
		Build.UI("Back (1)", full, typeof(Image), typeof(Button));
		Build.UI("LabelPrice", Build.UI("GraphicsElements", full), typeof(Text));
		Build.UI("Player0 (1)", full, typeof(Animator));

		GameObject locked = Dialog("LockedLevel", ui);
		Build.UI("Exit", locked, typeof(Image), typeof(Button));
		Build.UI("UnlockButton", locked, typeof(Image), typeof(Button));
		Build.UI("PlayRandomButton", locked, typeof(Image), typeof(Button));
		Build.UI("LevelName", locked, typeof(Text));
		Build.UI("Text", Build.UI("Energy", locked, typeof(Image)), typeof(Text));

		GameObject parents = Dialog("ForParents", ui);
		Build.UI("Exit", parents, typeof(Image), typeof(Button));
		Build.UI("Scroll View", parents, typeof(ScrollRect));

		// Over everything: the screen fader, clear until a fade.
		GameObject fader = Build.UI("FADER", ui, typeof(Image), typeof(CanvasGroup));
		fader.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0f);
		TweenTextColor fade = fader.AddComponent<TweenTextColor>();
		fade.from = Color.black;
		fade.to = new Color(0f, 0f, 0f, 0f);
		fade.enabled = false;
		Build.UI("Text", fader, typeof(Text)).SetActive(false);
		return ui;
	}

	// A dialog that slides in from above the screen: hidden and inactive until opened.
	static GameObject Dialog(string name, GameObject parent)
	{
		GameObject dialog = Build.UI(name, parent, typeof(Image));
		dialog.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, 1536f);
		TweenAnchorPosition tween = dialog.AddComponent<TweenAnchorPosition>();
		tween.from = new Vector3(0f, 1536f, 0f);
		tween.to = Vector3.zero;
		tween.duration = 0.5f;
		tween.enabled = false;
		dialog.SetActive(false);
		return dialog;
	}

	// The world map (IntroMap.m_MapUI): a wide scroll view with an anchor L1..L29 per level, the
	// level button the map copies for each, the pin and the tutorial arrow.
	static GameObject MapUI()
	{
		GameObject ui = Build.UI("MapUI", null, typeof(Canvas));
		GameObject scroll = Build.UI("Scroll View", Build.UI("Map", Build.UI("Root", ui)), typeof(ScrollRect2));
		GameObject content = Build.UI("Content", Build.UI("Viewport", scroll));
		content.GetComponent<RectTransform>().sizeDelta = new Vector2(6000f, 1536f);
		for (int i = 1; i <= Registry.levelUnlocked.Length; i++)
		{
			GameObject anchor = Build.UI("L" + i, content);
			anchor.GetComponent<RectTransform>().anchoredPosition = new Vector2(-2800f + 200f * i, i % 2 == 0 ? 150f : -150f);
		}

		GameObject level = Build.UI("Level_Reference", content, typeof(Image), typeof(Button));
		Build.UI("Lock", level, typeof(Image));
		Build.UI("Text", Build.UI("Flag", level, typeof(Image)), typeof(Text));
		for (int i = 0; i < 3; i++)
			Build.UI("Star" + i, level, typeof(Image)).SetActive(false);

		GameObject pin = Build.UI("Pin", content);
		TweenAnchorPosition pinTween = pin.AddComponent<TweenAnchorPosition>();
		pinTween.duration = 0.5f;
		pinTween.enabled = false;
		for (int i = 0; i < 3; i++)
			Build.UI("Pin" + i, pin, typeof(Image));

		GameObject arrow = Build.UI("Arrow", content, typeof(Image));
		TweenAnchorPosition arrowTween = arrow.AddComponent<TweenAnchorPosition>();
		arrowTween.enabled = false;
		return ui;
	}
}

/// <summary>
/// Stands in for the menu's intro clip and its event: once played, it runs for length seconds, then
/// shows the help arrows over the children (IntroCharacterSelection.ActivateHelperArrows(1)).
/// </summary>
public class IntroClip : MonoBehaviour
{
	public float length = 8f;
	public IntroCharacterSelection selection;

	void Update()
	{
		if (EngineHost.TakePlayedClip(GetComponent<Animation>()) == "intro")
			Invoke("End", length);
	}

	void End()
	{
		selection.ActivateHelperArrows(1);
	}
}
