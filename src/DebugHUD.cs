/*
 * A Unity component that, when it starts, finds the scene object tagged Player and keeps a
 * reference to it.
 */
using UnityEngine;

public class DebugHUD : MonoBehaviour
{

	GameObject player;
	Component playerData;
	string btnLabel = "1x speed";
	string crawlLabel = "Crawl on";
	bool doubleSpeed;

	const uint HOURS = 2;
	const uint MINUTES = 1;
	const uint SECONDS = 0;

	float accum = 0;
	int frames = 0;
	float timeleft;
	float fps;
	string fps_string;

	public GameObject intro;
	public GameObject cam;
	public GameObject controls;
	public GameObject enemies;
	private bool skipped;

	void Awake () {
	}

	void Start () {
        // FindWithTag returns null when no active object has this tag, and player then stays null.
        player = GameObject.FindWithTag("Player");
    }
}
