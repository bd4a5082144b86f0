// Stand-in for AdColony (AdColony ad SDK, rewarded "V4VC" video), written from the project's call sites.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// No network is touched: a configured zone has a rewarded video ready at once, except while one
/// is playing. A shown video completes on a later frame: OnV4VCResult(true, ...) and then
/// OnVideoFinished(true) are raised.
/// </summary>
public static class AdColony
{
	/// <summary>The reward every zone grants here (set on the AdColony dashboard in the real SDK).</summary>
	private const string C_REWARD_NAME = "Reward";
	private const int C_REWARD_AMOUNT = 1;

	private static readonly HashSet<string> zones = new HashSet<string>();
	private static bool playing;

	/// <summary>Raised when a video closes; the argument tells whether it was shown.</summary>
	public static event Action<bool> OnVideoFinished;

	/// <summary>Raised before OnVideoFinished: success, reward name, reward amount.</summary>
	public static event Action<bool, string, int> OnV4VCResult;

	public static void Configure(string app_version, string app_id, params string[] zone_ids)
	{
		zones.UnionWith(zone_ids);
		Debug.Log("[AdColony] Configure " + app_id + " version " + app_version + ", zones: " + string.Join(", ", zone_ids));
	}

	public static bool IsV4VCAvailable(string zone_id)
	{
		return !playing && zones.Contains(zone_id);
	}

	/// <summary>Plays the zone's rewarded video; false when none is available.</summary>
	public static bool ShowV4VC(bool popup_result, string zone_id)
	{
		if (!IsV4VCAvailable(zone_id))
		{
			Debug.Log("[AdColony] No rewarded video available in zone " + zone_id);
			return false;
		}

		playing = true;
		Debug.Log("[AdColony] Rewarded video shown in zone " + zone_id);
		AfterFrames(2, () =>
		{
			playing = false;
			if (popup_result)
			{
				Debug.Log("[AdColony] Result popup: " + C_REWARD_AMOUNT + " " + C_REWARD_NAME);
			}
			if (OnV4VCResult != null)
			{
				OnV4VCResult(true, C_REWARD_NAME, C_REWARD_AMOUNT);
			}
			if (OnVideoFinished != null)
			{
				OnVideoFinished(true);
			}
		});
		return true;
	}

	/// <summary>Shows the offer popup first; the console has no one to decline it, so the video plays.</summary>
	public static bool OfferV4VC(bool popup_result, string zone_id)
	{
		Debug.Log("[AdColony] Offer popup for zone " + zone_id);
		return ShowV4VC(popup_result, zone_id);
	}

	/// <summary>
	/// Runs pAction in an Engine.Tick at least pFrames frames from now (one Tick more is counted,
	/// since this frame's Tick may still be to come).
	/// </summary>
	private static void AfterFrames(int pFrames, Action pAction)
	{
		int left = pFrames + 1;
		Action tick = null;
		tick = () =>
		{
			if (--left > 0)
			{
				return;
			}
			Engine.Tick -= tick;
			pAction();
		};
		Engine.Tick += tick;
	}
}
