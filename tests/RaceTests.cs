/*
 * Drives a race scene reached through StartRace, which clicks Race three times from the menu, then
 * moves game time on with wait commands given in seconds. Results are read from RaceUI,
 * RaceManager and UI_WinPanel. Expected timer texts are sums of the waits that count, so a list
 * such as wait 5, pause, wait 3 shows whether paused seconds are left out. Some tests write fields
 * such as currentLap directly to set up a case before a command.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
	[Fact]
	public void StartLightsLightOneASecondThenReleaseTheCars ()
	{
		// At 2.5 s two of the three lights are on and the race has not started; after 2 more
		// seconds, 4.5 s in all, the lights are hidden and the state is RACE.
		StartRace ("wait 2.5");
		RaceUI ui = Get<RaceUI> ();
		Assert.Equal (new[] { true, true, false }, ui.lights.Select (light => light.activeSelf));
		Assert.NotEqual (GAMESTATE.RACE, ui.raceManager.currentGameState);
		Run ("wait 2");
		Assert.False (ui.startLights.activeSelf);
		Assert.Equal (GAMESTATE.RACE, ui.raceManager.currentGameState);
	}

	[Fact]
	public void HudShowsPositionLapAndTime ()
	{
		// Five laps saved in prefs give the lap total of 5, and 65 s of waiting reads as 01:05.
		PlayerPrefs.SetInt ("UR_TotalLaps", 5);
		StartRace ("wait 65");
		RaceUI ui = Get<RaceUI> ();
		Assert.Equal ("1/4", ui.textPosition.text);
		Assert.Equal ("1/5", ui.textCurrentLap.text);
		Assert.Equal ("01:05", ui.textTimer.text);
	}

	[Fact]
	public void TimerCountsTotalMinutesPastAnHour ()
	{
		// 3725 s is 62 minutes 5 seconds, and minutes are not wrapped into hours.
		StartRace ("wait 3725");
		Assert.Equal ("62:05", Get<RaceUI> ().textTimer.text);
	}

	[Fact]
	public void NitroNeedsGaugeBoostsWithSoundAndSwitchesOffWhenEmpty ()
	{
		// At 8 s the gauge is not yet full enough, so NOSOn is ignored; after 16 more seconds the
		// fill is 0.4 and the same command turns nitro on, hides its button and plays the sound
		// exactly once.
		StartRace ("wait 8", "RaceUI NOSOn");
		RaceUI ui = Get<RaceUI> ();
		Assert.False (ui.raceManager.isNOSOn);
		Run ("wait 16");
		Assert.Equal (0.4f, ui.imageNOS.fillAmount, 2);
		Run ("RaceUI NOSOn");
		Assert.True (ui.raceManager.isNOSOn);
		Assert.False (ui.buttonNOS.gameObject.activeSelf);
		Assert.Single (Printed.Split ('\n'), line => line == "Playing sound Sounds/nos");
		// Three seconds of boost empty the gauge, which turns nitro off and shows the button
		// again.
		Run ("wait 3");
		Assert.False (ui.raceManager.isNOSOn);
		Assert.True (ui.buttonNOS.gameObject.activeSelf);
		// Even after a long refill, a boost must have ended by 6 s later.
		Run ("wait 120", "RaceUI NOSOn", "wait 6");
		Assert.False (ui.raceManager.isNOSOn);
	}

	[Fact]
	public void NitroIsSilentWithSoundOff ()
	{
		// Sound saved as off must mute the nitro sound; 10 s gives enough gauge to switch it on.
		PlayerPrefs.SetInt ("UR_Sound", 0);
		StartRace ("wait 10", "RaceUI NOSOn");
		Assert.True (Get<RaceManager> ().isNOSOn);
		Assert.DoesNotContain ("Playing sound", Printed);
	}

	[Fact]
	public void PauseHoldsTheRaceUntilResumed ()
	{
		// The 3 s spent paused are not counted: 5 s before the pause and 2 s after resuming give
		// 00:07.
		StartRace ("wait 5", "RaceUI ShowPausePanel", "wait 3");
		RaceUI ui = Get<RaceUI> ();
		Assert.True (ui.pausePanel.activeSelf);
		Assert.Equal ("00:05", ui.textTimer.text);
		Run ("RaceUI HidePausePanel", "wait 2");
		Assert.False (ui.pausePanel.activeSelf);
		Assert.Equal ("00:07", ui.textTimer.text);
	}

	[Fact]
	public void WonAndLostPanelsStopTheTimerAndShowAnAd ()
	{
		// The lost panel stops the timer at 00:05 despite 3 more seconds and requests an ad; the
		// won panel shown next replaces it.
		StartRace ("wait 5", "RaceUI ShowLostPanel", "wait 3");
		RaceUI ui = Get<RaceUI> ();
		Assert.True (ui.lostPanel.activeSelf);
		Assert.False (ui.wonPanel.activeSelf);
		Assert.Equal ("00:05", ui.textTimer.text);
		Assert.Contains ("Showing an interstitial ad", Printed);
		Run ("RaceUI ShowWonPanel");
		Assert.True (ui.wonPanel.activeSelf);
		Assert.False (ui.lostPanel.activeSelf);
	}

	[Fact]
	public void WinPanelShowsTheLevelAndSavesItsReward ()
	{
		// Saved level 2 is titled Level 3 and uses thumbnail 2; its reward of 1500 is added to the
		// 100 saved coins for 1600, and 3 is saved as the unlocked level.
		PlayerPrefs.SetInt ("UR_Coins", 100);
		PlayerPrefs.SetInt ("UR_Level", 2);
		StartRace ("wait 5", "RaceUI ShowWonPanel");
		UI_WinPanel win = Get<UI_WinPanel> ();
		Assert.Equal (new[] { "Level 3", "1500", "1/4", "00:05" },
			new[] { win.textLevelTitle, win.textReward, win.textPosition, win.textTime }.Select (text => text.text));
		Assert.Equal ("TrackThumbnails/2", win.imageTrack.sprite.name);
		Assert.True (win.buttonNextLevel.activeSelf);
		Assert.False (win.buttonLeaderboard.activeSelf);
		Assert.Equal (new[] { 1600, 3 }, new[] { "UR_Coins", "UR_LevelUnlocked" }.Select (key => PlayerPrefs.GetInt (key)));
	}

	[Fact]
	public void TheLastLevelHidesNext ()
	{
		// Level 9 is taken as the last level, so Next is hidden.
		PlayerPrefs.SetInt ("UR_Level", 9);
		StartRace ("RaceUI ShowWonPanel");
		Assert.False (Get<UI_WinPanel> ().buttonNextLevel.activeSelf);
	}

	[Fact]
	public void WinPanelNextLoadsTheNextLevelsTrackAndHomeTheMenu ()
	{
		// From level 0 on Track0, Next loads Track1 with levelID 1; Home from there returns to
		// Menu.
		StartRace ("RaceUI ShowWonPanel", "WonPanel NextLevel");
		Assert.Equal ("Track1", Scene);
		Assert.Equal (1, Get<RaceManager> ().levelID);
		Run ("RaceUI ShowWonPanel", "WonPanel Home");
		Assert.Equal ("Menu", Scene);
	}

	[Fact]
	public void HudButtonsSwitchCamerasResetTheCarAndLoadScenes ()
	{
		// Nitro is switched on at 10 s so that the reset below can be seen turning it off.
		StartRace ("wait 10", "RaceUI NOSOn", "RaceUI ChangeCamera");
		RaceManager raceManager = Get<RaceManager> ();
		Assert.Equal (new[] { false, true }, raceManager.cameras.Select (camera => camera.activeSelf));
		Run ("RaceUI ChangeCamera");
		Assert.Equal (new[] { true, false }, raceManager.cameras.Select (camera => camera.activeSelf));
		// currentLap is set directly before the reset; the lap text 1/2 and nitro off are checked
		// 0.2 s after ResetCar.
		raceManager.myCar.currentLap = 1;
		Run ("RaceUI ResetCar", "wait 0.2");
		Assert.Equal ("1/2", Get<RaceUI> ().textCurrentLap.text);
		Assert.False (raceManager.isNOSOn);
		// Restarting from the pause panel reloads Track0, and the time scale must be back at 1
		// afterwards.
		Run ("RaceUI ShowPausePanel", "RaceUI ButtonRestartLevel");
		Assert.Equal ("Track0", Scene);
		Assert.Equal (1.0f, Time.timeScale);
		Run ("RaceUI ButtonNextLevel");
		Assert.Equal ("Track1", Scene);
		Run ("RaceUI ButtonMainMenu");
		Assert.Equal ("Menu", Scene);
	}
}
