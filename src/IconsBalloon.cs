/*
 * Holds icon objects and a message choice, and at Start passes the message name to EnableIcon.
 */
using UnityEngine;

public class IconsBalloon : MonoBehaviour {
	public GameObject[] icons = new GameObject[3];
	public enum BalloonMessage{
		Angry,
		BlueCard,
		BlueKey,
		Jump,
		RedCard,
		RedKey,
		RunLeft,
		RunRight,
		Switch,
		Throw,
		Wheel,
		None,
	}
	public BalloonMessage balloonMessage = BalloonMessage.None;
	// Use this for initialization
	void Awake () {
	}
	void Start () {
		// The enum name is passed as text, for example "None" by default.
		EnableIcon (balloonMessage.ToString ());
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void EnableIcon(string iconId) {
	}
	string GetFirstSegment(string goName) {
		// Returns the text before the first underscore: "Jump_icon" gives "Jump", and a name
		// without one comes back whole.
		string[] segments = goName.Split ('_');
		return segments [0];
	}
}
