// Stand-in of UnityEngine.AudioSource, AudioClip and AudioListener: no sound is made. A source is
// playing from Play until its clip's length has passed in game time (a looping clip until Stop), not
// while paused, disabled or on an inactive object; PlayOneShot counts as playing for its clip's length.
// AudioClip.Create makes a clip of a given length; AudioListener keeps volume and pause.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		int m_Samples;
		int m_Frequency;

		AudioClip() { }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip();
			clip.name = name;
			clip.m_Samples = lengthSamples;
			clip.m_Frequency = frequency;
			return clip;
		}

		public float length { get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; } }
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public class AudioSource : Behaviour
	{
		[SerializeField] AudioClip m_Clip;
		[SerializeField] float m_Volume = 1f;
		[SerializeField] float m_Pitch = 1f;
		[SerializeField] bool m_Loop;
		[SerializeField] bool m_Mute;

		bool m_Playing;
		bool m_Paused;
		float m_StartTime; // game time at which the clip would have started, pauses left out
		float m_PausedAt; // position in the clip when paused
		float m_OneShotsEnd; // game time until which one-shots sound

		public AudioClip clip { get { return m_Clip; } set { m_Clip = value; } }
		public float volume { get { return m_Volume; } set { m_Volume = Mathf.Clamp01(value); } }
		public float pitch { get { return m_Pitch; } set { m_Pitch = value; } }
		public bool loop { get { return m_Loop; } set { m_Loop = value; } }
		public bool mute { get { return m_Mute; } set { m_Mute = value; } }

		// The position in the clip, in seconds.
		public float time
		{
			get
			{
				if (!ClipPlaying())
					return 0f;
				float position = m_Paused ? m_PausedAt : Time.time - m_StartTime;
				return m_Loop && m_Clip.length > 0f ? position % m_Clip.length : position;
			}
		}

		public bool isPlaying
		{
			get
			{
				if (!isActiveAndEnabled || m_Paused)
					return false;
				return ClipPlaying() || Time.time < m_OneShotsEnd;
			}
		}

		public void Play()
		{
			if (m_Clip == null)
				return;
			m_Playing = true;
			m_Paused = false;
			m_StartTime = Time.time;
		}

		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null)
				return;
			m_OneShotsEnd = Mathf.Max(m_OneShotsEnd, Time.time + clip.length);
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_OneShotsEnd = 0f;
		}

		public void Pause()
		{
			if (m_Paused || !ClipPlaying())
				return;
			m_PausedAt = Time.time - m_StartTime;
			m_Paused = true;
		}

		public void UnPause()
		{
			if (!m_Paused)
				return;
			m_StartTime = Time.time - m_PausedAt;
			m_Paused = false;
		}

		bool ClipPlaying()
		{
			if (!m_Playing || m_Clip == null)
				return false;
			if (m_Loop || m_Paused)
				return true;
			if (Time.time - m_StartTime < m_Clip.length)
				return true;
			m_Playing = false;
			return false;
		}
	}
}
