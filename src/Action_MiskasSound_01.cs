/*
 * Plays the background effect on Execute, then fades the run sound out. After 3 s it fades the
 * background music in from silence, and the breathing sound starts at 6 s. Start records the
 * original music and run volumes that bound and pace both fades.
 */
using UnityEngine;

public class Action_MiskasSound_01 : BaseAction {
	public GameObject soundBgFx;
	public GameObject soundBgMusic;
	public GameObject soundRun;
	
	bool enableBgFade;
	bool enableRunFade;
	bool soundRunIsPlaying;
	float initBgMusicVolume;
	float initRunVolume;
	
	public GameObject soundBreath;
	
	void Start () {
		if(soundBgMusic && soundBgMusic.GetComponent<AudioSource>())
			initBgMusicVolume = soundBgMusic.GetComponent<AudioSource>().volume;
		if(soundRun && soundRun.GetComponent<AudioSource>())
			initRunVolume = soundRun.GetComponent<AudioSource>().volume;
	}
	
	void Update () {
		if(enableBgFade && soundBgMusic.GetComponent<AudioSource>()) {
			// Both fades move by 0.3 of the original volume per second, so each takes about 3.3 s.
			// The music is clamped at its original level, and the run source is stopped once it
			// reaches 0.
			soundBgMusic.GetComponent<AudioSource>().volume += Time.deltaTime * 0.3f * initBgMusicVolume;
			if(soundBgMusic.GetComponent<AudioSource>().volume >= initBgMusicVolume) {
				soundBgMusic.GetComponent<AudioSource>().volume = initBgMusicVolume;
				enableBgFade = false;
			}
		}
		
		if(enableRunFade && soundRunIsPlaying && soundRun.GetComponent<AudioSource>()) {
			soundRun.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.3f * initRunVolume;
			if(soundRun.GetComponent<AudioSource>().volume <= 0) {
				soundRun.GetComponent<AudioSource>().Stop();
				soundRunIsPlaying = false;
			}
		}
	}
	
	void EnableBgFade () {
		// Starting from 0 makes the fade in Update begin from silence.
		soundBgMusic.GetComponent<AudioSource>().volume = 0;
		soundBgMusic.GetComponent<AudioSource>().Play();
		enableBgFade = true;
	}
	
	void PlayBreath () {
		soundBreath.GetComponent<AudioSource>().Play();
	}
	
	public override void Execute () {
		if(soundBgFx && soundBgFx.GetComponent<AudioSource>())
			soundBgFx.GetComponent<AudioSource>().Play();
		
		if(soundBgMusic && soundBgMusic.GetComponent<AudioSource>()) Invoke("EnableBgFade", 3f);
		
		if(soundRun && soundRun.GetComponent<AudioSource>()) {
			enableRunFade = true;
			soundRunIsPlaying = true;
		}
		
		if(soundBreath && soundBreath.GetComponent<AudioSource>())
			Invoke("PlayBreath", 6f);
	}
}
