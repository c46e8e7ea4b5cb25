/*
 * Stops the background effect, music and breathing sources and restarts the run sound at the
 * volume recorded in Start. It triggers the roar by setting playMainSnd on the roar object's
 * HrothorgCtrl, scheduled through Invoke. Execute also lifts the enemies object by 3.5 units.
 */
using UnityEngine;

public class Action_HrotorgSound_00 : BaseAction {
	public GameObject soundBgFx;
	public GameObject soundBgMusic;
	public GameObject soundRun;
	public GameObject soundBreath;
	public GameObject soundRoar;
	float initRunVolume;
	public GameObject enemies;
	
	void Start () {
		if(soundRun && soundRun.GetComponent<AudioSource>())
			initRunVolume = soundRun.GetComponent<AudioSource>().volume;
	}
	
	
	
	void PlayRoar () {
		if(soundRoar && soundRoar.GetComponent<HrothorgCtrl>()) soundRoar.GetComponent<HrothorgCtrl>().playMainSnd = true;
	}
	
	public override void Execute () {
		if(soundBgFx && soundBgFx.GetComponent<AudioSource>())
			soundBgFx.GetComponent<AudioSource>().Stop();
		
		if(soundBgMusic && soundBgMusic.GetComponent<AudioSource>())
			soundBgMusic.GetComponent<AudioSource>().Stop();
		
		if(soundRun && soundRun.GetComponent<AudioSource>()) {
			soundRun.GetComponent<AudioSource>().volume = initRunVolume;
			soundRun.GetComponent<AudioSource>().Play();
		}
		if(soundBreath && soundBreath.GetComponent<AudioSource>())
			soundBreath.GetComponent<AudioSource>().Stop();
		Invoke("PlayRoar", 0f);
		
		
		// The lift is additive, so two executions raise the object 7 units in total.
		if(enemies) enemies.transform.position += new Vector3(0, 3.5f, 0);
	}
}
