/*
 * Plays music on one AudioSource and effects on another. Both sit on an object created on first
 * access and kept across level loads.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the music and the sound effects, as the settings allow.
/// </summary>
public class SoundManager : MonoBehaviour
{
	private static SoundManager sharedManager;
	public AudioSource bgm;
	public AudioSource sfx;
	
	public static SoundManager SharedManager
	{
		get
		{
			if (sharedManager == null)
			{
				GameObject go = new GameObject("SoundManager");
				DontDestroyOnLoad(go);
				sharedManager = go.AddComponent<SoundManager>();
				sharedManager.bgm = go.AddComponent<AudioSource>();
				sharedManager.sfx = go.AddComponent<AudioSource>();
			}
			return sharedManager;
		}
	}
	
	public void ChangeMusic(string music)
	{
		// The clip and looping are set even while music is off, but it starts only when
		// settings_bgm allows.
		bgm.clip = Resources.Load("Sounds/" + music) as AudioClip;
		bgm.loop = true;
		if (Globals.settings_bgm)
		{
			bgm.Play();
		}
	}
	
	public void FadeOutBGM()
	{
		StartCoroutine(Fade(0));
	}
	
	public void FadeInBGM()
	{
		StartCoroutine(Fade(1));
	}
	
	public void PlaySFX(string sound)
	{
		if (Globals.settings_sfx)
		{
			sfx.PlayOneShot(Resources.Load("Sounds/" + sound) as AudioClip);
		}
	}
	
	private IEnumerator Fade(float volume)
	{
		float from = bgm.volume;
		// The volume moves linearly over about one second. For example, a fade from 1 to 0 gives
		// 0.5 at t = 0.5.
		for (float t = 0; t < 1; t += Time.deltaTime)
		{
			bgm.volume = Mathf.Lerp(from, volume, t);
			yield return null;
		}
		// The loop stops before t reaches 1, so the target volume is set exactly here.
		bgm.volume = volume;
	}
}
