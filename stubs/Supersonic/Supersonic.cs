// Stand-in for Supersonic (Supersonic ad SDK agent), written from the project's call sites.
using System;
using UnityEngine;

/// <summary>
/// No network is touched: once initInterstitial was called an interstitial is ready at once and
/// stays ready. showInterstitial reports it shown on a later frame and closed on the frame after.
/// Init and load never fail here.
/// </summary>
public class Supersonic
{
	private const int C_ERROR_NOT_INITIALIZED = 1;

	private static readonly Supersonic agent = new Supersonic();

	private bool interstitialInitialized;

	private Supersonic()
	{
	}

	public static Supersonic Agent
	{
		get { return agent; }
	}

	public void start()
	{
		Debug.Log("[Supersonic] start");
	}

	public void reportAppStarted()
	{
		Debug.Log("[Supersonic] reportAppStarted");
	}

	public void initInterstitial(string appKey, string userId)
	{
		interstitialInitialized = true;
		Debug.Log("[Supersonic] initInterstitial " + appKey + " for user " + userId);
		AfterFrames(1, SupersonicEvents.RaiseInterstitialInitSuccess);
	}

	public bool isInterstitialReady()
	{
		return interstitialInitialized;
	}

	public void showInterstitial()
	{
		if (!interstitialInitialized)
		{
			Debug.Log("[Supersonic] showInterstitial before initInterstitial");
			AfterFrames(1, () => SupersonicEvents.RaiseInterstitialShowFailed(
				new SupersonicError(C_ERROR_NOT_INITIALIZED, "Interstitial was not initialized")));
			return;
		}

		Debug.Log("[Supersonic] showInterstitial");
		AfterFrames(1, SupersonicEvents.RaiseInterstitialShowSuccess);
		AfterFrames(2, SupersonicEvents.RaiseInterstitialClose);
	}

	public void onPause()
	{
		Debug.Log("[Supersonic] onPause");
	}

	public void onResume()
	{
		Debug.Log("[Supersonic] onResume");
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
