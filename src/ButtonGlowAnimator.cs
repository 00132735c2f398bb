/*
 * Cycles a sprite through spriteNames at one frame per period, then pauses for delay seconds on a
 * fixed sprite name before starting again. The loop is restarted on enable and stopped on disable.
 */
using UnityEngine;
using System.Collections;

public class ButtonGlowAnimator : MonoBehaviour
{
	public UISprite target;
	private int spriteNo = 0;
	public string[] spriteNames  = new string[4];
	public float period = 0.2f;
	public float delay = 2f;

	void Start ()
	{
	}

	void OnEnable ()
	{
		// Stopping first prevents a second copy of the loop running after a repeated enable.
		StopCoroutine ("UpdateAtInterval");
		StartCoroutine ("UpdateAtInterval");
	}
	
	void OnDisable ()
	{
		StopCoroutine ("UpdateAtInterval");
	}
	
	IEnumerator UpdateAtInterval ()
	{
		while (true)
		{
			spriteNo=(spriteNo+1>=spriteNames.Length?-1:spriteNo+1);
			for (int i = 0; i < spriteNames.Length; i++)
			{
				target.spriteName = spriteNames[i];
				yield return new WaitForSeconds(period);
			}
			if (delay > 0)
			{
				target.spriteName = "$Y%#%#%#";
				yield return new WaitForSeconds(delay);
			}
		}
	}
}
