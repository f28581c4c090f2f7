/*
 * Fills in the race-won panel from the RaceUI object's race manager and the level data, then
 * applies the win. Each UpdateDetails call unlocks the next level, adds the level reward to the
 * user's coins and saves the user. NextLevel writes the next level's settings to PlayerPrefs
 * before loading that track's scene, and the next-level button is hidden on the last level.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_WinPanel : MonoBehaviour
{
	public RaceUI raceUI;
	public Image imageTrack;
	public Text textLevelTitle;
	public Text textReward;
	public Text textPosition;
	public Text textTime;
	public GameObject buttonNextLevel;
	public GameObject buttonLeaderboard;

	public void OnEnable()
	{
		// Looked up by object name on every enable.
		raceUI = GameObject.Find("RaceUI").GetComponent<RaceUI>();

		UpdateDetails();

		buttonLeaderboard.SetActive(false);
	}

	public void UpdateDetails()
	{
		int currentLevel = raceUI.raceManager.levelID;
		Level thisLevel = GameData.instance.levels[currentLevel];
		
		textLevelTitle.text = thisLevel.title;
		textReward.text = thisLevel.reward.ToString();
		// The player is placed first of opponents plus one, e.g. 3 opponents shows 1/4.
		textPosition.text = "1/" + (raceUI.raceManager.totalOpponentCars+1);

		textTime.text = raceUI.textTimer.text;

		// look for track thumbnail
		imageTrack.sprite = Resources.Load<Sprite>("TrackThumbnails/" + thisLevel.trackNumber);

		// Hides the next-level button on the last index, e.g. with 10 levels, level 9 hides it,
		// since NextLevel reads levels[currentLevel+1].
		if(GameData.instance.levels.Count-1 <= currentLevel)
		{
			buttonNextLevel.SetActive(false);
		}
		else
		{
			buttonNextLevel.SetActive(true);
		}

		// save game
		GAME.instance.UnlockLevel(currentLevel+1);
		GAME.instance.user.coins += thisLevel.reward;
		GAME.instance.SaveUser();
	}

	public void Home()
	{
		Application.LoadLevel(0);
	}

	public void NextLevel()
	{
		int currentLevel = raceUI.raceManager.levelID;
		// Reads the following level, which only exists while the next-level button is shown.
		Level thisLevel = GameData.instance.levels[currentLevel+1];
		
		// Next level
		PlayerPrefs.SetInt("UR_Level", currentLevel+1);
		PlayerPrefs.SetInt("UR_TrackNumber", thisLevel.trackNumber);
		PlayerPrefs.SetInt("UR_Difficulty", thisLevel.difficulty);
		PlayerPrefs.SetInt("UR_TotalLaps", thisLevel.totalLaps);

		// The scene name is built from the track number, e.g. track 3 loads Track3.
		Application.LoadLevel("Track" + thisLevel.trackNumber);
	}

	public void ShowLeaderboard()
	{
		SocialManager.instance.ShowLeaderboard();
	}

	public void FacebookShare()
	{
		Application.OpenURL("https://play.google.com/store/apps/details?id=com.telsatra.bendracer");
	}
}
