// Stand-ins for the ad networks and the analytics service (not rebuilt): no ad network or
// analytics server is here, so they print what they would do.
using UnityEngine;

public class AdmobReq : MonoBehaviour
{
	public void ShowInterstitial ()
	{
		Debug.Log ("Showing an interstitial ad");
	}
}

public class AdsManager : MonoBehaviour
{
	public static AdsManager instance;

	void Awake ()
	{
		instance = this;
	}

	// No ad network here, so no video is ever available.
	public bool IsUnityVideoAvailable ()
	{
		return false;
	}
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
	public void StartSession ()
	{
		Debug.Log ("Analytics session started");
	}

	public void LogScreen (string title)
	{
		Debug.Log ("Analytics screen: " + title);
	}
}
