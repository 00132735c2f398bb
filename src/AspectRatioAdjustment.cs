using UnityEngine;

/// <summary>
/// The UI height that keeps the design width on the current screen.
/// </summary>
public class AspectRatioAdjustment : MonoBehaviour
{
	public float designWidth = 640;
	
	public int getManualHeight()
	{
		return Mathf.RoundToInt(designWidth * Screen.height / Screen.width);
	}
}
