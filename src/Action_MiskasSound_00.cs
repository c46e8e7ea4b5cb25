/*
 * Stops the background effect, music and breathing sources, restarts the run sound at the volume
 * recorded in Start, and plays the roar one second later through Invoke.
 */
using UnityEngine;

public class Action_MiskasSound_00 : BaseAction {
	public GameObject soundBgFx;
	public GameObject soundBgMusic;
	public GameObject soundRun;
	public GameObject soundBreath;
	public GameObject soundRoar;
	float initRunVolume;
	
	void Start () {
		if(soundRun && soundRun.GetComponent<AudioSource>())
			initRunVolume = soundRun.GetComponent<AudioSource>().volume;
	}
	
	
	
	void PlayRoar () {
		if(soundRoar && soundRoar.GetComponent<AudioSource>()) soundRoar.GetComponent<AudioSource>().Play();
	}
	
	public override void Execute () {
		if(soundBgFx && soundBgFx.GetComponent<AudioSource>())
			soundBgFx.GetComponent<AudioSource>().Stop();
		
		if(soundBgMusic && soundBgMusic.GetComponent<AudioSource>())
			soundBgMusic.GetComponent<AudioSource>().Stop();
		
		if(soundRun && soundRun.GetComponent<AudioSource>()) {
			// Resetting the volume first means a volume lowered by an earlier fade does not carry
			// over into this playback.
			soundRun.GetComponent<AudioSource>().volume = initRunVolume;
			soundRun.GetComponent<AudioSource>().Play();
		}
		if(soundBreath && soundBreath.GetComponent<AudioSource>())
			soundBreath.GetComponent<AudioSource>().Stop();
		
		Invoke("PlayRoar", 1f);
	}
}
