/*
 * Shows the player's coins and avatar in the top bar, refreshing on Start, on each enable and when
 * other panels call UpdateUserDetails.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_TopBar : MonoBehaviour 
{
	public Image imageAvatar;
	public Text textCoins;
	public GameObject buttonVideo;

	void Start () 
	{
		UpdateUserDetails();
	}

	void OnEnable ()
	{
		// OnEnable can run before GAME exists, so the refresh is skipped until then.
		if(GAME.instance != null)
		{
			UpdateUserDetails();
		}
	}

	public void UpdateUserDetails()
	{
		// N0 adds group separators and no decimals, e.g. 12500 shows as 12,500 in an English
		// culture.
		textCoins.text = GAME.instance.user.coins.ToString("N0");
		
		imageAvatar.sprite = Resources.Load<Sprite>("Avatars/" + GAME.instance.user.currentAvatarId);
	}
	
	void Update () 
	{
	
	}

	public void ButtonVideo()
	{
		// Hides the video button when no video ad is available.
		if(!AdsManager.instance.IsUnityVideoAvailable())
		{
			buttonVideo.SetActive(false);
		}
	}
}
