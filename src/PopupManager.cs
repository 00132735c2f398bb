/*
 * Keeps every open or waiting popup in one static list, and the entry at index 0 is the one shown.
 * A queued popup is appended inactive behind the shown one. A popup that is not queued goes to the
 * front and hides the current one. Closing destroys the front popup, reactivates the next one,
 * then runs the closed popup's callback.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// One popup: an object with a label that says what it tells. The static calls open popups; one
/// shown at a time, a queued one waits behind the open one, and closing opens the next.
/// </summary>
public class PopupManager : MonoBehaviour
{
	private static List<PopupManager> popups = new List<PopupManager>();
	public UILabel label;
	private Action onClose;
	
	public static PopupManager openPopup
	{
		get
		{
			// Entries whose objects were destroyed compare equal to null in Unity, and are pruned
			// before the front is read.
			popups.RemoveAll(p => p == null);
			return popups.Count > 0 ? popups[0] : null;
		}
	}
	
	public static void ShowTutorialPopup(int page, bool queued)
	{
		ShowPopup("Tutorial page " + page, queued, null);
	}
	
	public static void ShowFlirtCompletePopup(Boyfriend bf, bool queued)
	{
		ShowPopup(bf.boyfriendName + " is your boyfriend now!", queued, null);
	}
	
	public static void ShowNotEnoughCurrencyPopup(string currency, int shortfall, bool queued)
	{
		ShowPopup("Not enough " + currency + ": " + shortfall + " more needed", queued, null);
	}
	
	public static void ShowLevelUpPopup(Reward r, bool queued)
	{
		// The level-up rewards are granted only when this popup is closed, through its onClose
		// callback.
		ShowPopup("Level up! Level " + Globals.mainPlayer.Level + ": +" + r.gems + " gems, +" + r.energy + " energy, +" + r.coins + " coins", queued, delegate
		{
			Globals.mainPlayer.GainExp(r.exp);
			Globals.mainPlayer.GainGems(r.gems);
			Globals.mainPlayer.GainEnergy(r.energy);
			Globals.mainPlayer.GainCoins(r.coins);
		});
	}
	
	public static void ShowPopup(string text, bool queued, Action onClose)
	{
		PopupManager shown = openPopup;
		PopupManager popup = new GameObject("Popup").AddComponent<PopupManager>();
		popup.label = popup.gameObject.AddComponent<UILabel>();
		popup.label.text = text;
		popup.onClose = onClose;
		// For example, with A shown and B queued the list is [A, B] and B is inactive. Showing C
		// unqueued gives [C, A, B] and hides A.
		if (queued && shown != null)
		{
			popups.Add(popup);
			popup.gameObject.SetActive(false);
		}
		else
		{
			popups.Insert(0, popup);
			if (shown != null)
			{
				shown.gameObject.SetActive(false);
			}
		}
	}
	
	public static void ClosePopup()
	{
		PopupManager popup = openPopup;
		if (popup == null)
		{
			return;
		}
		popups.Remove(popup);
		Destroy(popup.gameObject);
		// After closing C in that example, A is reactivated. The callback runs last, once the next
		// popup is already showing.
		if (openPopup != null)
		{
			openPopup.gameObject.SetActive(true);
		}
		if (popup.onClose != null)
		{
			popup.onClose();
		}
	}
}
