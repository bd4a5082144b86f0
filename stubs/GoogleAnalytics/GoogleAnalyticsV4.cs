// Stand-in for GoogleAnalyticsV4 (Google Analytics v4 plugin for Unity), written from the project's call sites.
using UnityEngine;

/// <summary>A component that logs each hit to the console; nothing is sent anywhere.</summary>
public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void LogScreen(string title)
	{
		Debug.Log("[GoogleAnalytics] Screen: " + title);
	}

	public void LogEvent(EventHitBuilder builder)
	{
		Debug.Log("[GoogleAnalytics] Event: " + builder.Describe());
	}
}
