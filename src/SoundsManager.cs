/*
 * Keeps one persistent menu-music player across scenes: the first instance survives loads, and any
 * later copy asks it to resume the menu loop, then destroys itself.
 */
using UnityEngine;

public class SoundsManager : MonoBehaviour
{
	public AudioClip btnClick;
	public AudioClip menu;
	public AudioClip[] m_IntroPlayers;
	static SoundsManager instance = null;
	AudioSource m_Audio;

	public static SoundsManager Instance
	{
		get
		{
			return instance;
		}
	}
	void Awake()
	{
		if (instance != null && instance != this)
		{
			instance.PlayMenuAudio();
			Destroy(gameObject);
			return;
		}
		else
		{
			instance = this;
		}
		m_Audio = GetComponent<AudioSource>();
		instance.PlayMenuAudio();

		DontDestroyOnLoad(gameObject);
		
	}
	public void StopMenuAudio()
	{
		m_Audio.Stop();
	}

	public void PlayMenuAudio()
	{
		// Starts the looping menu clip only when nothing is playing, so a repeat call does not
		// restart it.
		if(!m_Audio.isPlaying)
		{
			m_Audio.clip = menu;
			m_Audio.loop = true;
			m_Audio.Play();
		}
	}

	public void PlayIntroduction(int id)
	{
		m_Audio.PlayOneShot(m_IntroPlayers[id]);
	}

	public void PlayBtnClick()
	{
		m_Audio.PlayOneShot(btnClick);
	}
}
