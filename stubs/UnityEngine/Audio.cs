// Stand-in for Unity audio (headless): AudioClip and AudioSource. No sound is made; the state is kept.
// What a source played is readable by tests and the host: AudioSource.playedClips (not Unity API) lists, in order,
// every clip started by Play() or PlayOneShot() on that source (a disabled source plays nothing and warns, as Unity). isPlaying is true from Play() until Stop(), or until
// the clip's length has passed in game time (Time.time) unless loop is set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		private int m_Samples;
		private int m_Channels;
		private int m_Frequency;

		// The blank placeholder (missing sound): one second of silence.
		internal AudioClip() : this(44100, 1, 44100)
		{
		}

		private AudioClip(int samples, int channels, int frequency)
		{
			m_Samples = samples;
			m_Channels = channels;
			m_Frequency = frequency;
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			AudioClip clip = new AudioClip(lengthSamples, channels, frequency);
			clip.name = name;
			return clip;
		}

		public float length
		{
			get { return m_Frequency > 0 ? (float)m_Samples / m_Frequency : 0f; }
		}

		public int samples
		{
			get { return m_Samples; }
		}

		public int channels
		{
			get { return m_Channels; }
		}

		public int frequency
		{
			get { return m_Frequency; }
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;
		public bool mute;
		public float pitch = 1f;
		private float m_Volume = 1f;
		// Runtime state: a copy made by Instantiate starts silent with an empty record.
		[NonSerialized]
		private bool m_Playing;
		[NonSerialized]
		private bool m_Paused;
		[NonSerialized]
		private float m_StartTime;

		// Every clip this source started, in order (Play and PlayOneShot). Not Unity API: the headless record of the sound.
		[NonSerialized]
		public readonly List<AudioClip> playedClips = new List<AudioClip>();

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = value < 0f ? 0f : (value > 1f ? 1f : value); }
		}

		public bool isPlaying
		{
			get
			{
				if (!m_Playing || m_Paused)
				{
					return false;
				}
				if (!loop && clip != null && pitch > 0f && Time.time - m_StartTime >= clip.length / pitch)
				{
					m_Playing = false;
				}
				return m_Playing;
			}
		}

		public void Play()
		{
			if (clip == null || !CanPlay())
			{
				return;
			}
			m_Playing = true;
			m_Paused = false;
			m_StartTime = Time.time;
			playedClips.Add(clip);
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
		}

		public void Pause()
		{
			if (m_Playing)
			{
				m_Paused = true;
			}
		}

		public void UnPause()
		{
			m_Paused = false;
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null || !CanPlay())
			{
				return;
			}
			playedClips.Add(clip);
		}

		private bool CanPlay()
		{
			if (enabled && gameObject.activeInHierarchy)
			{
				return true;
			}
			Debug.LogWarning("Can not play a disabled audio source");
			return false;
		}
	}
}
