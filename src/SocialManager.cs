using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Facebook.Unity;

public class SocialManager : MonoBehaviour
{
	public static SocialManager instance = null;

	public string gameTitle;
	public string androidStoreLink;
	public string iosStoreLink;
	public string shareMessage;
	public string sharePicture;

	public string leaderboardID = "YOUR_LEADERBOARD_ID";

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);

		if (FindObjectsOfType<SocialManager> ().Length > 1) {
			Destroy (gameObject);
			return;
		}

		if (!instance) {
			instance = this;
		}

		FB.Init ();
	}





    public void ShowLeaderboard()
    {
        Social.ShowLeaderboardUI();
    }

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	}



    public void fb()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bendraces");
    }
    public void exit()
    {
        Application.Quit();
    }






	public void ShareLink ()
	{
		string linktoshare = "https://play.google.com/store/apps/details?id=com.example.bendraces";

		#if UNITY_ANDROID
		linktoshare = androidStoreLink;
		#elif UNITY_IOS
		linktoshare = iosStoreLink;
		#endif

		FB.ShareLink (new System.Uri (linktoshare),
			gameTitle, shareMessage, new System.Uri (sharePicture), HandleResult);
	}

	protected void HandleResult (IResult result)
	{
	}
}
