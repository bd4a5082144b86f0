// Stand-in for SupersonicEvents (Supersonic ad SDK), written from the project's call sites.
using System;

/// <summary>The SDK's interstitial callbacks; Supersonic.Agent raises them on later frames.</summary>
public static class SupersonicEvents
{
	public static event Action onInterstitialInitSuccessEvent;
	/// <summary>
	/// Nothing in this stub raises the init-failed or load-failed events, while the SDK raises them
	/// when initialization or loading fails.
	/// </summary>
	public static event Action<SupersonicError> onInterstitialInitFailedEvent;
	public static event Action<SupersonicError> onInterstitialLoadFailedEvent;
	public static event Action onInterstitialShowSuccessEvent;
	public static event Action<SupersonicError> onInterstitialShowFailedEvent;
	public static event Action onInterstitialCloseEvent;

	internal static void RaiseInterstitialInitSuccess()
	{
		if (onInterstitialInitSuccessEvent != null)
		{
			onInterstitialInitSuccessEvent();
		}
	}

	internal static void RaiseInterstitialShowSuccess()
	{
		if (onInterstitialShowSuccessEvent != null)
		{
			onInterstitialShowSuccessEvent();
		}
	}

	internal static void RaiseInterstitialShowFailed(SupersonicError pError)
	{
		if (onInterstitialShowFailedEvent != null)
		{
			onInterstitialShowFailedEvent(pError);
		}
	}

	internal static void RaiseInterstitialClose()
	{
		if (onInterstitialCloseEvent != null)
		{
			onInterstitialCloseEvent();
		}
	}
}
