using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Game-wide state: the main player, the character shared by the scenes, and the settings and flags
/// that the player's save carries.
/// </summary>
public class Globals
{
	public static Player mainPlayer;
	public static GameObject globalCharacter;
	
	public static int currentDLCVersion;
	public static int apparentDLCVersion;
	public static int dlcProgress;
	public static string startPlayTime = string.Empty;
	public static bool isCracked;
	public static bool isIAP;
	public static bool hasFirstDLC;
	public static string iapRecord = string.Empty;
	public static string bundleVersion = string.Empty;
	public static List<VisitRecord> visitedGameIds = new List<VisitRecord>();
	
	public static bool settings_bgm = true;
	public static bool settings_sfx = true;
	public static bool settings_notification = true;
	public static bool canShowRatePopup = true;
	public static string langCode = "en";
	
	/// <summary>
	/// Hands the callback a copy of the boyfriend's model when his content is installed, else null.
	/// </summary>
	public static IEnumerator GetBoyfriendMesh(Boyfriend bf, Action<GameObject> callback)
	{
		GameObject prefab = Resources.Load("Boyfriends/boyfriend" + bf.boyfriendId) as GameObject;
		yield return null;
		callback(prefab == null ? null : (GameObject)UnityEngine.Object.Instantiate(prefab));
	}
}
