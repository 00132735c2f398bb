using UnityEngine;

/// <summary>
/// Makes its object beat like a heart, speed beats a second.
/// </summary>
public class ScaleTweener : MonoBehaviour
{
	public float speed = 1f;
	private float phase;
	
	void Update()
	{
		phase += Time.deltaTime * speed;
		float scale = 1f + 0.1f * Mathf.Abs(Mathf.Sin(phase * Mathf.PI));
		transform.localScale = new Vector3(scale, scale, 1);
	}
}
