// Stand-in for Unity audio (headless): AudioClip and AudioSource. No sound is made; the state is kept.
// What a source played is readable by tests and the host: AudioSource.playedClips (not Unity API) lists, in order,
// every clip started by Play() or PlayOneShot() on that source (a disabled source plays nothing and warns, as Unity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;

		// Every clip this source started, in order (Play and PlayOneShot). Not Unity API: the headless record of the sound.
		// Runtime state: a copy made by Instantiate starts with an empty record.
		[NonSerialized]
		public readonly List<AudioClip> playedClips = new List<AudioClip>();

		public void Play()
		{
			if (clip == null || !CanPlay())
			{
				return;
			}
			playedClips.Add(clip);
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
