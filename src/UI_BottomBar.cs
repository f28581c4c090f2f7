/*
 * Handles the menu's bottom bar. The sound button toggles the user setting and swaps its sprite.
 * The race button moves from the main menu to car selection, then to level selection, then loads
 * the track scene. The back button hands off to UIManager and then sets which buttons are visible
 * based on the panel it returned to.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UI_BottomBar : MonoBehaviour
{

	public Sprite spriteSoundOn;
	public Sprite spriteSoundOff;

	public Button buttonSound;
	public Button buttonRate;
    public Button buttonLeaderboard;
	public Button buttonMoreGames;
	public Button buttonBuyCar;
	public Button buttonBack;
	public Button buttonRace;

	public Text textCarPrice;

	// Use this for initialization
	void Start ()
	{
		UpdateButtons ();
        // The leaderboard stays hidden at first, even though ShowButtons turns it on later.
        buttonLeaderboard.gameObject.SetActive(false);
	}

	public void Button_Rate_Clicked ()
	{
		Application.OpenURL(GameData.instance.rateLink);
	}

	public void Button_MoreGames_Clicked ()
	{
		Application.OpenURL(GameData.instance.moreGamesLink);
	}

	public void Button_Sound_Clicked ()
	{
		// The setting is flipped by passing its inverse, then the sprite is refreshed to match.
		GAME.instance.UpdateSound (!GAME.instance.user.isSoundEnabled);

		UpdateButtons ();
	}

    public void Button_Leaderboard_Clicked()
    {
        SocialManager.instance.ShowLeaderboard();
    }

	public void Button_Race_Clicked ()
	{


		if (UIManager.instance.GetCurrentPanel () == UIManager.PANELNAME.PANEL_LEVELSELECTION) {

            // The scene name is built from the stored track number: 2 loads "Track2", and a
            // missing key reads as 0 and loads "Track0".
            Application.LoadLevel("Track" + PlayerPrefs.GetInt ("UR_TrackNumber"));
		} else if (UIManager.instance.GetCurrentPanel () == UIManager.PANELNAME.PANEL_CARSELECTION) {
			UIManager.instance.OpenPanel (UIManager.PANELNAME.PANEL_LEVELSELECTION, false);
		} else {
			UIManager.instance.OpenPanel (UIManager.PANELNAME.PANEL_CARSELECTION, false);
		}
	}

	public void Button_Back_Clicked ()
	{
		// The checks below run after the back step, so they read the panel that was just returned
		// to.
		UIManager.instance.BackButtonClicked ();

		if (UIManager.instance.GetCurrentPanel () == UIManager.PANELNAME.PANEL_MAINMENU) {
			ShowButtons ();
			HideBuyButton ();
		}

		if (UIManager.instance.GetCurrentPanel () == UIManager.PANELNAME.PANEL_CARSELECTION) {
			ShowRaceButton ();
		}
	}

	private void UpdateButtons ()
	{
		if (GAME.instance.user.isSoundEnabled) {
			buttonSound.image.sprite = spriteSoundOn;

		} else {

			buttonSound.image.sprite = spriteSoundOff;
		}
	}

	public void HideButtons ()
	{
		buttonMoreGames.gameObject.SetActive (false);
        buttonLeaderboard.gameObject.SetActive(false);
        buttonRate.gameObject.SetActive (false);
		// This is the opposite of ShowButtons: the back button appears while the others are
		// hidden.
		buttonBack.gameObject.SetActive (true);
        buttonSound.gameObject.SetActive(false);
	}

	public void ShowButtons ()
	{
		buttonMoreGames.gameObject.SetActive (true);
        buttonLeaderboard.gameObject.SetActive(true);
        buttonRate.gameObject.SetActive (true);
        buttonBack.gameObject.SetActive (false);
        buttonSound.gameObject.SetActive(true);
	}

	public void HideRaceButton ()
	{
		buttonRace.gameObject.SetActive (false);
	}

	public void ShowRaceButton ()
	{
		buttonRace.gameObject.SetActive (true);
	}

	public void ShowBuyButton (int price)
	{
		buttonBuyCar.gameObject.SetActive (true);
		// "N0" groups thousands, so 15000 shows as "15,000" under a culture that uses commas.
		textCarPrice.text = price.ToString ("N0");

	}

	public void HideBuyButton ()
	{
		buttonBuyCar.gameObject.SetActive (false);
		


	}






    public void oyla()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bendraces");
    }


    public void moregames()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bendraces");
    }


    public void face()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.bendraces");
    }
    
}
