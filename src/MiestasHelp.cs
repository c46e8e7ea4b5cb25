/*
 * Shows tutorial arrows. Most of them are found by scene name at Start, and the use arrow comes
 * from the inspector. Each one is made fully transparent at once and starts an endless up-and-down
 * bob. The left and right arrows then fade in, and they fade out once, the first time the player
 * moves more than 1 unit across the ground from where it started. Other arrows are faded in and
 * out through EnableArrow and DisableArrow.
 */
using UnityEngine;
using Holoville.HOTween;

public class MiestasHelp : MonoBehaviour {
	GameObject help_arrow_left;
	GameObject help_arrow_right;
	GameObject help_arrow_jump;
	GameObject help_arrow_fire;
	public GameObject help_arrow_use;
	GameObject[] arrowsArray;
	
	bool startMovingTimeIsSaved = false;


	Vector2 initialPlayerPos;
	// Use this for initialization
	void Awake () {
	
	}
	void Start () {
		help_arrow_left = GameObject.Find("help_arrow_left");
		help_arrow_right = GameObject.Find("help_arrow_right");
		help_arrow_jump = GameObject.Find("help_arrow_jump");
		help_arrow_fire = GameObject.Find("help_arrow_fire");

		arrowsArray = new GameObject[] {help_arrow_left, help_arrow_right, help_arrow_jump, help_arrow_fire, help_arrow_use};
		foreach (var arrow in arrowsArray) {
			if (arrow) {
				TweenColor.Begin(arrow, 0.0f, new Color(1, 1, 1, 0));
				// Relative From tween: it starts 50 units above the current local position and
				// eases back down, with loops of -1 repeating back and forth without end.
				HOTween.From(arrow.transform, .75f, new TweenParms().Prop("localPosition", new Vector3(0, 50, 0), true).Ease(EaseType.EaseInBack).Loops(-1, LoopType.Yoyo));
			}
		}
		EnableArrow(help_arrow_left);
		EnableArrow(help_arrow_right);
		// Registry.player must be set by Start. Only X and Z are used, so jumping does not count
		// as movement.
		initialPlayerPos = new Vector2(Registry.player.transform.position.x, Registry.player.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		// The flag stops the distance check after the first time the arrows fade out.
		if (!startMovingTimeIsSaved) {
			var playerMovingDelta = Vector2.Distance(initialPlayerPos, new Vector2(Registry.player.transform.position.x, Registry.player.transform.position.z));
			if (playerMovingDelta > 1) {
				DisableArrow(help_arrow_left);
				DisableArrow(help_arrow_right);
				startMovingTimeIsSaved = true;
			}
		}
	}

	public void EnableArrow(GameObject arrow) {
		if (arrow) {
			// Fades alpha over half a second; missing arrows are ignored.
			TweenColor.Begin(arrow, .5f, new Color(1, 1, 1, 1));
		}
	}
	public void DisableArrow(GameObject arrow) {
		if (arrow) {
			TweenColor.Begin(arrow, .5f, new Color(1, 1, 1, 0));
		}
	}
}
