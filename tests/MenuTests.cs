/*
 * Checks the menu scene as a player meets it. Each test may seed PlayerPrefs keys, then starts the
 * game through Play with bottom-bar, car-selection or manager commands, and reads back UI objects
 * found with Get, the saved keys and the lines printed to the captured console. The GameTest
 * constructor clears scene objects, the store's static fields and the prefs file, so keys set
 * before Play are the only saved progress a test starts with. Commands run in order, so later
 * assertions see the state earlier commands left, such as which panel is open or which car is
 * current.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void GarageShowsTheCurrentCarUnderTheMovingCamera ()
	{
		// Car 2 is saved as both owned and current; the expected array then has its single active
		// model at index 2 of the five garage cars.
		PlayerPrefs.SetInt ("UR_Car2", 1);
		PlayerPrefs.SetInt ("UR_CurrentCar", 2);
		Play ();
		GI_Garage garage = Get<GI_Garage> ();
		Assert.True (garage.cameraMoving3D.activeSelf);
		Assert.False (garage.cameraStill3D.activeSelf);
		Assert.Equal (new[] { false, false, true, false, false }, garage.cars.Select (car => car.activeSelf));
	}

	[Fact]
	public void TopBarShowsTheSavedCoinsAndAvatar ()
	{
		PlayerPrefs.SetInt ("UR_Coins", 12500);
		Play ();
		// The coin count is shown with a thousands separator, and the invariant culture set by the
		// base constructor makes 12500 read as 12,500.
		Assert.Equal ("12,500", Get<UI_TopBar> ().textCoins.text);
		// No avatar key is saved, so the expected sprite is Avatars/0.
		Assert.Equal ("Avatars/0", Get<UI_TopBar> ().imageAvatar.sprite.name);
	}

	[Fact]
	public void SoundButtonFlipsTheSavedSettingAndItsIcon ()
	{
		Play ("BottomBar Button_Sound_Clicked");
		Assert.Equal ("SoundOff", Get<UI_BottomBar> ().buttonSound.image.sprite.name);
		// Reading with a default of 1 means this passes only if the click really wrote 0 to the
		// key.
		Assert.Equal (0, PlayerPrefs.GetInt ("UR_Sound", 1));
		Run ("BottomBar Button_Sound_Clicked");
		Assert.Equal ("SoundOn", Get<UI_BottomBar> ().buttonSound.image.sprite.name);
		Assert.Equal (1, PlayerPrefs.GetInt ("UR_Sound"));
	}

	[Fact]
	public void RateMoreGamesAndStoreButtonsOpenTheStorePage ()
	{
		Play ("BottomBar Button_Rate_Clicked", "BottomBar Button_MoreGames_Clicked", "SocialManager fb");
		// Rate, MoreGames and the social manager's fb command must each print the store page line
		// once, so the count is exactly 3.
		Assert.Equal (3, Regex.Matches (Printed, @"Opening https://play\.google\.com/store/apps/details\?id=com\.example\.bendraces").Count);
	}

	[Fact]
	public void LeaderboardButtonShowsTheLeaderboard ()
	{
		Play ("BottomBar Button_Leaderboard_Clicked");
		Assert.Contains ("Showing the leaderboard", Printed);
	}

	[Fact]
	public void RaceButtonGoesThroughCarsAndLevelsToTheSavedTrack ()
	{
		// Track number 2 is saved before Play, so the third Race click must load Track2.
		PlayerPrefs.SetInt ("UR_TrackNumber", 2);
		// Each Race click moves one step forward: main panel to car selection, then level
		// selection, then the track scene, and each step also checks that the previous panel is
		// gone.
		Play (Race);
		Assert.NotNull (GameObject.Find ("CarSelection"));
		Assert.Null (GameObject.Find ("MainPanel"));
		Run (Race);
		Assert.NotNull (GameObject.Find ("LevelSelection"));
		Assert.Null (GameObject.Find ("CarSelection"));
		Run (Race);
		Assert.Equal ("Track2", Scene);
		Assert.NotNull (GameObject.Find ("RaceUI"));
	}

	[Fact]
	public void BackStepsBackThroughThePanelsToTheMainMenuButtons ()
	{
		// Two Race clicks reach level selection, and one Back returns to car selection.
		Play (Race, Race, "BottomBar Button_Back_Clicked");
		Assert.NotNull (GameObject.Find ("CarSelection"));
		// After browsing with NextCar, Back from car selection must still restore the main menu
		// buttons and the moving garage camera.
		Run ("CarSelection NextCar", "BottomBar Button_Back_Clicked");
		UI_BottomBar bottom = Get<UI_BottomBar> ();
		Assert.NotNull (GameObject.Find ("MainPanel"));
		Assert.True (Get<GI_Garage> ().cameraMoving3D.activeSelf);
		Assert.True (bottom.buttonRate.gameObject.activeSelf && bottom.buttonLeaderboard.gameObject.activeSelf);
		Assert.False (bottom.buttonBack.gameObject.activeSelf || bottom.buttonBuyCar.gameObject.activeSelf);
		// Back on the main panel itself must leave the main panel in place.
		Run ("BottomBar Button_Back_Clicked");
		Assert.NotNull (GameObject.Find ("MainPanel"));
	}

	[Fact]
	public void CarSelectionShowsTheCurrentCarsStatsNameAndLock ()
	{
		Play (Race);
		UI_CarSelection selection = Get<UI_CarSelection> ();
		UI_BottomBar bottom = Get<UI_BottomBar> ();
		// The default car's four stat bars are checked as fill fractions in the order brakes, top
		// speed, handling, nitro.
		Assert.Equal (new[] { 0.4f, 0.4f, 0.5f, 0.3f }, new[] { selection.imageBrakes, selection.imageTopSpeed,
			selection.imageHandling, selection.imageNitro }.Select (image => image.fillAmount));
		Assert.Equal ("ROOKIE", selection.textNameOfCar.text);
		Assert.False (selection.imageLocked.gameObject.activeSelf || bottom.buttonBuyCar.gameObject.activeSelf);
		Assert.False (bottom.buttonRate.gameObject.activeSelf);
		Assert.True (bottom.buttonBack.gameObject.activeSelf);
		Assert.True (Get<GI_Garage> ().cameraStill3D.activeSelf);
		// Opening car selection also requests an interstitial ad, which shows only as a printed
		// line.
		Assert.Contains ("Showing an interstitial ad", Printed);
	}

	[Fact]
	public void BrowsingWrapsAtBothEndsAndKeepsAnOwnedCarAsCurrent ()
	{
		// With car 4 owned, PreviousCar from the starting car wraps round to car 4, the last of
		// five; being owned, it is saved as UR_CurrentCar.
		PlayerPrefs.SetInt ("UR_Car4", 1);
		Play (Race, "CarSelection PreviousCar");
		UI_CarSelection selection = Get<UI_CarSelection> ();
		Assert.Equal ("PHANTOM", selection.textNameOfCar.text);
		Assert.Equal (new[] { false, false, false, false, true }, Get<GI_Garage> ().cars.Select (car => car.activeSelf));
		Assert.Equal (4, PlayerPrefs.GetInt ("UR_CurrentCar"));
		// Two NextCar steps go from 4 round to 0, then to 1; car 1 is locked with a price, so
		// UR_CurrentCar stays at 0, the last owned car passed.
		Run ("CarSelection NextCar", "CarSelection NextCar");
		Assert.Equal ("STREAK", selection.textNameOfCar.text);
		Assert.True (selection.imageLocked.gameObject.activeSelf);
		Assert.Equal ("5,000", Get<UI_BottomBar> ().textCarPrice.text);
		Assert.Equal (0, PlayerPrefs.GetInt ("UR_CurrentCar"));
	}

	[Fact]
	public void BuyingACarTakesCoinsOnlyWhenThereAreEnough ()
	{
		// 4999 is one coin short of the 5,000 price of car 1, so the first Buy must change
		// nothing.
		PlayerPrefs.SetInt ("UR_Coins", 4999);
		Play (Race, "CarSelection NextCar", "CarSelection Button_Buy_Clicked");
		UI_CarSelection selection = Get<UI_CarSelection> ();
		Assert.True (selection.imageLocked.gameObject.activeSelf);
		Assert.Equal ("4,999", Get<UI_TopBar> ().textCoins.text);
		// Coins are set on the live user object because the saved value has already been loaded;
		// exactly 5000 checks that an equal balance is enough to buy.
		GAME.instance.user.coins = 5000;
		Run ("CarSelection Button_Buy_Clicked");
		Assert.False (selection.imageLocked.gameObject.activeSelf || Get<UI_BottomBar> ().buttonBuyCar.gameObject.activeSelf);
		Assert.Equal ("0", Get<UI_TopBar> ().textCoins.text);
		// After the purchase coins are 0, and both the ownership flag for car 1 and the current
		// car are saved.
		Assert.Equal (new[] { 0, 1, 1 }, new[] { "UR_Coins", "UR_Car1", "UR_CurrentCar" }.Select (key => PlayerPrefs.GetInt (key)));
	}

	[Fact]
	public void VideoButtonHidesWhenNoVideoIsAvailable ()
	{
		// The test expects no video to be available, so pressing the video button hides it.
		Play ("TopBar ButtonVideo");
		Assert.False (Get<UI_TopBar> ().buttonVideo.activeSelf);
	}

	[Fact]
	public void FacebookIsReadySharesTheGameAndExitQuits ()
	{
		Play ("SocialManager ShareLink", "SocialManager exit");
		// Facebook readiness is printed just from starting the game, without any command for it.
		Assert.Contains ("Facebook ready", Printed);
		Assert.Contains ("Sharing on Facebook: Racing, Race me!, https://play.google.com/store/apps/details?id=com.example.bendraces", Printed);
		Assert.Contains ("Quitting the application", Printed);
	}

	[Fact]
	public void AnalyticsStartsASessionThenLogsTheMenu ()
	{
		Play ();
		// The newline in the expected text requires the session line to be printed directly before
		// the menu screen line.
		Assert.Contains ("Analytics session started\nAnalytics screen: menu", Printed);
	}

	[Fact]
	public void ReturningToTheMenuKeepsOneOfEachPersistentManager ()
	{
		// A round trip through a track and back to Menu must leave exactly one of each manager
		// type, and GAME.instance must still hold the User object captured before leaving.
		StartRace ();
		User user = GAME.instance.user;
		Run ("RaceUI ButtonMainMenu");
		Assert.Equal ("Menu", Scene);
		Assert.Equal (new[] { 1, 1, 1, 1, 1 }, new[] { Object.FindObjectsOfType<GAME> ().Length, Object.FindObjectsOfType<GameData> ().Length,
			Object.FindObjectsOfType<SFXManager> ().Length, Object.FindObjectsOfType<SocialManager> ().Length,
			Object.FindObjectsOfType<InAppManager> ().Length });
		Assert.Same (user, GAME.instance.user);
	}
}
