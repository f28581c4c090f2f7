using UnityEngine;

public enum GAMESTATE
{
	START,
	RACE
}

/// <summary>
/// The race scene's state: level, laps, position, the player's car and its boost, and the cameras.
/// </summary>
public class RaceManager : MonoBehaviour
{
	public int levelID;
	public int totalLaps;
	public int totalOpponentCars = 3;
	public int currentPosition = 1;
	public Car myCar;
	public bool isNOSOn;
	public GAMESTATE currentGameState = GAMESTATE.START;

	// One is shown at a time, the first at the start.
	public GameObject[] cameras;
	private int currentCamera;

	void Awake ()
	{
		// Saved by the win panel's NextLevel; the laps default to the level's own.
		levelID = PlayerPrefs.GetInt ("UR_Level");
		totalLaps = PlayerPrefs.GetInt ("UR_TotalLaps", GameData.instance.levels [levelID].totalLaps);
		myCar = GameData.instance.cars [GAME.instance.user.currentCarId];
	}

	// Called when the start lights go out.
	public void EnableAllCars ()
	{
		currentGameState = GAMESTATE.RACE;
	}

	public void NOSOn ()
	{
		isNOSOn = true;
	}

	public void NOSOff ()
	{
		isNOSOn = false;
	}

	public void ChangeCamera ()
	{
		cameras [currentCamera].SetActive (false);
		currentCamera = (currentCamera + 1) % cameras.Length;
		cameras [currentCamera].SetActive (true);
	}

	// Back to the start: first lap, no boost.
	public void ResetCar ()
	{
		myCar.currentLap = 0;
		NOSOff ();
	}

	// Cars are shared data, so each one's progress is cleared before the scene changes.
	public void ResetAllCars ()
	{
		foreach (Car car in GameData.instance.cars) {
			car.currentLap = 0;
		}
		NOSOff ();
	}
}
