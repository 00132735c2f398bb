// Stand-in for the ad and analytics SDK: events are logged, an interstitial or a movie video is
// "shown" at once by raising the takeover callbacks. No ad server is reached.
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The SDK's entry point.
/// </summary>
public class MunerisManager
{
	public enum PPA
	{
		ReachLevel2,
		ReachLevel3,
		DateFirstBF
	}

	public enum FlurryEvent
	{
		Current_Level,
		BF_Flirt_State,
		BF_Flirt_Method
	}

	private static MunerisManager sharedManager = new MunerisManager();
	public string app_event_movie_video = "app_event_movie_video";
	public bool movieVideoOffers = true;

	public static MunerisManager SharedManager
	{
		get { return sharedManager; }
	}

	public void CompletePPA(PPA ppa)
	{
		Debug.Log("PPA " + ppa);
	}

	public void LogFlurryEventWithParams(FlurryEvent flurryEvent, Hashtable paramsMap)
	{
		foreach (DictionaryEntry e in paramsMap)
		{
			Debug.Log("event " + flurryEvent + " " + e.Key + "=" + e.Value);
		}
	}

	public bool HasMovieVideoOffers()
	{
		return movieVideoOffers;
	}

	public void ShowMovieVideo()
	{
		ShowTakeover(app_event_movie_video);
	}

	/// <summary>
	/// Shows the takeover (an interstitial or a video) for the event: loaded, then dismissed.
	/// </summary>
	public void ShowTakeover(string eventName)
	{
		Debug.Log("takeover " + eventName);
		MunerisCallback.TakeoverLoaded(eventName);
		MunerisCallback.TakeoverDismiss(eventName);
	}
}

/// <summary>
/// The SDK's takeover callbacks.
/// </summary>
public class MunerisCallback
{
	public static event Action<string> onTakeoverLoadedCallback;
	public static event Action<string> onTakeoverDismissCallback;

	public static void TakeoverLoaded(string eventName)
	{
		onTakeoverLoadedCallback?.Invoke(eventName);
	}

	public static void TakeoverDismiss(string eventName)
	{
		onTakeoverDismissCallback?.Invoke(eventName);
	}
}
