// Stand-ins for the plug-ins the game's scripts call (not the plug-ins themselves): hoMove, a
// waypoint path mover; Sdkbox.GoogleAnalytics, an analytics service; UnityAdsHelper, an ad service.
using UnityEngine;

public class hoMove : MonoBehaviour
{
	public bool stopped;

	public void Stop()
	{
		stopped = true;
	}
}

public static class UnityAdsHelper
{
	public static void ShowAd(string zone)
	{
		Debug.Log("UnityAdsHelper: ad shown");
	}
}

namespace Sdkbox
{
	public class GoogleAnalytics : MonoBehaviour
	{
		public void startSession()
		{
			Debug.Log("GoogleAnalytics: session started");
		}
	}
}
