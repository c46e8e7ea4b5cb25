using UnityEngine;

/// <summary>
/// Appearance episode
/// 
/// !CAUTION! Deprecated class. Multiple instances contain this class's script. Be aware, though, some of the instances are used (probably). Be careful when removing this scripts from them, as the may contain required reference setups on the scene.
/// </summary>
public class Action_PelkeSound_01 : BaseAction
{
	public GameObject soundBgFx;
	public GameObject soundBgMusic;
	public GameObject soundRun;
	
	private bool enableBgFade = false;
	private bool enableRunFade = false;
	private bool soundRunIsPlaying = false;
	
	private float initBgMusicVolume;
	private float initRunVolume;
	public GameObject soundBreath;
	public GameObject soundRoar;
	
	
	// Use this for initialization
	void Start ()
	{
		if (soundBgMusic && soundBgMusic.GetComponent<AudioSource>())
		{
			initBgMusicVolume	= soundBgMusic.GetComponent<AudioSource>().volume;
		}
		
		if (soundRun && soundRun.GetComponent<AudioSource>())
		{
			initRunVolume = soundRun.GetComponent<AudioSource>().volume;
		}
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (enableBgFade && soundBgMusic.GetComponent<AudioSource>())
		{
			soundBgMusic.GetComponent<AudioSource>().volume += Time.deltaTime * 0.3f * initBgMusicVolume;
			if (soundBgMusic.GetComponent<AudioSource>().volume >= initBgMusicVolume)
			{
				soundBgMusic.GetComponent<AudioSource>().volume = initBgMusicVolume;
				enableBgFade = false;
			}
		}
		
		if (enableRunFade && soundRunIsPlaying && soundRun.GetComponent<AudioSource>())
		{
			soundRun.GetComponent<AudioSource>().volume -= Time.deltaTime * 0.3f * initRunVolume;
			if (soundRun.GetComponent<AudioSource>().volume <= 0)
			{
				soundRun.GetComponent<AudioSource>().Stop();
				soundRunIsPlaying = false;
			}
		}
	}
	
	void EnableBgFade()
	{
		soundBgMusic.GetComponent<AudioSource>().volume = 0;
		soundBgMusic.GetComponent<AudioSource>().Play();
		enableBgFade = true;
	}
	
	void PlayBreath()
	{
		soundBreath.GetComponent<AudioSource>().Play();
	}
	
	void StopRoar()
	{
		if (soundRoar && soundRoar.GetComponent<AudioSource>())
		{
			soundRoar.GetComponent<AudioSource>().Stop();
		}
	}
	
	public override void Execute()
	{
		if (soundBgFx && soundBgFx.GetComponent<AudioSource>())
		{
			soundBgFx.GetComponent<AudioSource>().Play();
		}
		
		if (soundBgMusic && soundBgMusic.GetComponent<AudioSource>())
		{
			Invoke("EnableBgFade", 3);
		}
		
		if (soundRun && soundRun.GetComponent<AudioSource>())
		{
			enableRunFade = true;
			soundRunIsPlaying = true;
		}
		
		if (soundBreath && soundBreath.GetComponent<AudioSource>())
		{
			Invoke("PlayBreath", 6);
		}
		
		Invoke("StopRoar", 3);
	}
}
