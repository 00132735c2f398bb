// Stand-in for the NGUI user-interface kit: the widgets, root, tween and spring the game's scripts
// use. There is no renderer: a widget holds what it would draw and `screen` prints it.
using UnityEngine;

/// <summary>
/// A text label.
/// </summary>
public class UILabel : MonoBehaviour
{
	public string text = string.Empty;
}

/// <summary>
/// A sprite-like widget that can be drawn filled to an amount.
/// </summary>
public class UIBasicSprite : MonoBehaviour
{
	public enum Type
	{
		Simple,
		Filled
	}

	public Type type;
	public float fillAmount = 1;
}

/// <summary>
/// A sprite from an atlas.
/// </summary>
public class UISprite : UIBasicSprite
{
	public UIAtlas atlas;
	public string spriteName = string.Empty;

	/// <summary>
	/// Snaps the widget to whole pixels.
	/// </summary>
	public void MakePixelPerfect()
	{
		Vector3 p = transform.localPosition;
		transform.localPosition = new Vector3(Mathf.RoundToInt(p.x), Mathf.RoundToInt(p.y), Mathf.RoundToInt(p.z));
	}
}

/// <summary>
/// A widget that draws a texture.
/// </summary>
public class UITexture : MonoBehaviour
{
	public Texture2D mainTexture;
}

/// <summary>
/// A sprite atlas; the art is blank.
/// </summary>
public class UIAtlas : MonoBehaviour
{
}

/// <summary>
/// The UI root; manualHeight is the UI's height in virtual pixels.
/// </summary>
public class UIRoot : MonoBehaviour
{
	public int manualHeight = 960;
}

/// <summary>
/// Moves its object between from and to over duration seconds.
/// </summary>
public class TweenPosition : MonoBehaviour
{
	public Vector3 from;
	public Vector3 to;
	public float duration = 1f;
	private float factor;
	private int direction;

	public void PlayForward()
	{
		direction = 1;
	}

	public void PlayReverse()
	{
		direction = -1;
	}

	void Update()
	{
		if (direction != 0)
		{
			factor = Mathf.Clamp01(factor + direction * Time.deltaTime / duration);
			transform.localPosition = Vector3.Lerp(from, to, factor);
			direction = factor == 0 || factor == 1 ? 0 : direction;
		}
	}
}

/// <summary>
/// Springs a panel toward a target position.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel sp = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		sp.target = pos;
		sp.strength = strength;
		sp.enabled = true;
		return sp;
	}

	void Update()
	{
		transform.localPosition = Vector3.Lerp(transform.localPosition, target, strength * Time.deltaTime);
		Vector3 p = transform.localPosition;
		enabled = Mathf.Abs(p.x - target.x) + Mathf.Abs(p.y - target.y) > 0.01f;
	}
}
