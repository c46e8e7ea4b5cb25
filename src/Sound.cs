/*
 * Plays or stops the attached AudioSource. The on flag makes Play and Stop act only on a real
 * change, so a playing clip is not restarted.
 */
using UnityEngine;

public class Sound : CallaNixObject {
	public bool on;

	void Awake () {
		commandsArray = new string[3] {"Play", "Stop", "Switch"} ;
	}
	
	void Start () {
		// Starts playback at load when on is set in the Inspector.
		if (on && GetComponent<AudioSource>())
			GetComponent<AudioSource>().Play();
	}

	void Update () {
	
	}

	public void Play () {
		if (GetComponent<AudioSource>() && !on)
			GetComponent<AudioSource>().Play();
		on=true;
	}
	public void Stop () {
		if (GetComponent<AudioSource>() && on)
			GetComponent<AudioSource>().Stop();
		on=false;
	}
	
	public void Switch() {
		if (on)
			Stop();
		else
			Play();
	}
}
