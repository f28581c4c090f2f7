/*
 * Holds the fixed car and level tables that GAME, GI_Garage and RaceManager index by id. A car's
 * id equals its place in the list, and level i uses track i mod 5. The reward grows by 500 a
 * level: Level 7 pays 3500 on track 1 with difficulty 1 and 3 laps.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Persistent singleton holding the game's fixed data: store links, cars and levels.
/// </summary>
public class GameData : MonoBehaviour
{
	/// <summary>
	/// This is set by the first copy to wake, and that copy is kept across scene loads.
	/// </summary>
	public static GameData instance = null;

	public string rateLink = "https://play.google.com/store/apps/details?id=com.example.bendraces";
	/// <summary>
	/// This defaults to the same link as rateLink.
	/// </summary>
	public string moreGamesLink = "https://play.google.com/store/apps/details?id=com.example.bendraces";

	// Car 0 is free and owned from the start.
	public List<Car> cars = new List<Car> {
		new Car { id = 0, carName = "Rookie", carPrice = 0, brakes = 8, topSpeed = 8, handling = 10, nitro = 6 },
		new Car { id = 1, carName = "Streak", carPrice = 5000, brakes = 10, topSpeed = 11, handling = 11, nitro = 9 },
		new Car { id = 2, carName = "Viper", carPrice = 15000, brakes = 12, topSpeed = 14, handling = 12, nitro = 12 },
		new Car { id = 3, carName = "Thunder", carPrice = 30000, brakes = 15, topSpeed = 17, handling = 14, nitro = 16 },
		new Car { id = 4, carName = "Phantom", carPrice = 60000, brakes = 18, topSpeed = 20, handling = 18, nitro = 20 },
	};

	// Two rounds over the five tracks; the second round is harder and one lap longer.
	public List<Level> levels = new List<Level> {
		new Level { title = "Level 1", reward = 500, trackNumber = 0, difficulty = 0, totalLaps = 2 },
		new Level { title = "Level 2", reward = 1000, trackNumber = 1, difficulty = 0, totalLaps = 2 },
		new Level { title = "Level 3", reward = 1500, trackNumber = 2, difficulty = 0, totalLaps = 2 },
		new Level { title = "Level 4", reward = 2000, trackNumber = 3, difficulty = 0, totalLaps = 2 },
		new Level { title = "Level 5", reward = 2500, trackNumber = 4, difficulty = 0, totalLaps = 2 },
		new Level { title = "Level 6", reward = 3000, trackNumber = 0, difficulty = 1, totalLaps = 3 },
		new Level { title = "Level 7", reward = 3500, trackNumber = 1, difficulty = 1, totalLaps = 3 },
		new Level { title = "Level 8", reward = 4000, trackNumber = 2, difficulty = 1, totalLaps = 3 },
		new Level { title = "Level 9", reward = 4500, trackNumber = 3, difficulty = 1, totalLaps = 3 },
		new Level { title = "Level 10", reward = 5000, trackNumber = 4, difficulty = 1, totalLaps = 3 },
	};

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);

		// The count includes this object, so any earlier live copy makes this one destroy itself.
		if (FindObjectsOfType<GameData> ().Length > 1) {
			Destroy (gameObject);
			return;
		}

		if (!instance) {
			instance = this;
		}
	}
}
