using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Places a character, builds its parts from the worn items and plays its animation queue clip
/// after clip.
/// </summary>
public class CharacterManager : MonoBehaviour
{
	public List<string> animationQueue = new List<string>();
	
	public void SetPRSbyReference(GameObject reference)
	{
		transform.localPosition = reference.transform.localPosition;
		transform.localRotation = reference.transform.localRotation;
		transform.localScale = reference.transform.localScale;
	}
	
	/// <summary>
	/// One part a worn item, a frame each; the old parts go first.
	/// </summary>
	public IEnumerator EnumGenerateCharacter(Player player)
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			Destroy(transform.GetChild(i).gameObject);
		}
		foreach (Item item in player.wearingItems)
		{
			new GameObject("item" + item.itemId).transform.parent = transform;
			yield return null;
		}
	}
	
	/// <summary>
	/// Plays the clip now, before the queued ones.
	/// </summary>
	public void InsertAnimation(string clip, bool crossFade = true)
	{
		animationQueue.Insert(0, clip);
		PlayNext(crossFade);
	}
	
	public void QueueAnimation(string clip, bool crossFade = true)
	{
		animationQueue.Add(clip);
	}
	
	public void InsertShadow()
	{
		new GameObject("Shadow").transform.parent = transform;
	}
	
	void Update()
	{
		if (animationQueue.Count > 0 && !gameObject.animation.isPlaying)
		{
			PlayNext(true);
		}
	}
	
	private void PlayNext(bool crossFade)
	{
		string clip = animationQueue[0];
		animationQueue.RemoveAt(0);
		if (crossFade)
		{
			gameObject.animation.CrossFade(clip);
		}
		else
		{
			gameObject.animation.Play(clip);
		}
	}
}
