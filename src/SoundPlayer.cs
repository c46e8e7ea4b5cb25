using UnityEngine;

/// <summary>
/// The sound effects and voices of a level, one clip for each SoundTypes value in m_Clips.
/// </summary>
public enum SoundTypes
{
	Coins,
	OpenBox,
	PickUpKey,
	PickUpCard,
	ProjectileHitOther,
	ProjectileHitEnemy,
	JumpSara,
	JumpOscar,
	JumpKai,
	AuchSara,
	AuchOscar,
	AuchKai
}

public class SoundPlayer : MonoBehaviour
{
	public static SoundPlayer m_Instance;
	public AudioClip[] m_Clips = new AudioClip[System.Enum.GetNames(typeof(SoundTypes)).Length];
	AudioSource m_Audio;

	void Awake()
	{
		m_Instance = this;
		m_Audio = GetComponent<AudioSource>();
	}

	public void PlaySound(SoundTypes sound)
	{
		m_Audio.PlayOneShot(m_Clips[(int)sound]);
	}

	/// <summary>
	/// Plays the sound of the active character: Sara, Oscar or Kai.
	/// </summary>
	public void PlaySound(SoundTypes sara, SoundTypes oscar, SoundTypes kai)
	{
		SoundTypes[] sounds = { sara, oscar, kai };
		PlaySound(sounds[Registry.active_player_id]);
	}
}
