/*
 * Singleton holding the game's clips and playing them through one AudioSource on the same object.
 * Every play goes through PlaySound, which does nothing while DataMgr.isSoundOn is false. Repeated
 * plays run as a coroutine.
 */
using System.Collections;
using UnityEngine;

public class SoundMgr : MonoBehaviour
{
	public static SoundMgr instance = null;

	public AudioClip s_move;
	public AudioClip s_click;
	public AudioClip s_food;
	public AudioClip s_superFood;
	public AudioClip s_jump;
	public AudioClip s_jump2;
	public AudioClip s_chest;
	public AudioClip s_spend;
	public AudioClip s_pickup;
	public AudioClip s_obtain;
	public AudioClip s_fly;
	public AudioClip s_end;
	public AudioClip s_up;
	public AudioClip s_trashcan;
	public AudioClip s_notice;
	public AudioClip s_money;
	public AudioClip s_material;
	public AudioClip s_grow;
	public AudioClip s_firework;
	public AudioClip s_eat;
	public AudioClip s_drop;
	public AudioClip s_attr;

	private AudioSource audioSource;

	private void Awake()
	{
		instance = this;

		// The AudioSource must be on this same GameObject; TitleScene adds one next to this
		// component.
		this.audioSource = this.GetComponent<AudioSource>();
	}

	public void PlaySound(AudioClip clip)
	{
		if (!DataMgr.instance.isSoundOn)
		{
			return;
		}

		// PlayOneShot lets sounds overlap instead of cutting off the one already playing.
		this.audioSource.PlayOneShot(clip);
	}

	public void PlaySoundRepeat(AudioClip clip, int count, float interval)
	{
		this.StartCoroutine(this.PlaySoundRepeatCoroutine(clip, count, interval));
	}

	private IEnumerator PlaySoundRepeatCoroutine(AudioClip clip, int count, float interval)
	{
		// With count 3 and interval 0.2, the clip plays at 0, 0.2 and 0.4 s. Sound is checked on
		// each play, so turning it off mid-way silences the rest. A count of 0 or less plays
		// nothing.
		for (int i = 0; i < count; i++)
		{
			this.PlaySound(clip);

			yield return new WaitForSeconds(interval);
		}
	}
}
