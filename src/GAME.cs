/*
 * Keeps the player's progress in a User that it reads from PlayerPrefs when it wakes and writes
 * back through SaveUser and SaveCars. The first copy survives scene loads, and a later copy
 * destroys itself. GameData.instance must already be set before this wakes, because LoadUser reads
 * its cars.
 */
using UnityEngine;
using System.Collections.Generic;

public class User
{
	public int coins;
	public bool isSoundEnabled;
	public int currentCarId;
	public int currentAvatarId;
	public int levelUnlocked;
	public List<Car> carsOwned = new List<Car> ();
}

/// <summary>
/// Persistent singleton holding the player, loaded from and saved to PlayerPrefs under "UR_" keys.
/// </summary>
public class GAME : MonoBehaviour
{
	public static GAME instance = null;

	public User user;

	void Awake ()
	{
		DontDestroyOnLoad (gameObject);

		// The count includes this object, so any earlier live copy makes this one leave before
		// loading.
		if (FindObjectsOfType<GAME> ().Length > 1) {
			Destroy (gameObject);
			return;
		}

		if (!instance) {
			instance = this;
		}

		LoadUser ();
	}

	void LoadUser ()
	{
		user = new User ();
		user.coins = PlayerPrefs.GetInt ("UR_Coins");
		// Sound is on when no value has been saved.
		user.isSoundEnabled = PlayerPrefs.GetInt ("UR_Sound", 1) == 1;
		user.currentCarId = PlayerPrefs.GetInt ("UR_CurrentCar");
		user.currentAvatarId = PlayerPrefs.GetInt ("UR_Avatar");
		user.levelUnlocked = PlayerPrefs.GetInt ("UR_LevelUnlocked");

		// Car 0 is owned from the start.
		foreach (Car car in GameData.instance.cars) {
			if (car.id == 0 || PlayerPrefs.GetInt ("UR_Car" + car.id) == 1) {
				user.carsOwned.Add (car);
			}
		}
	}

	public void UpdateSound (bool isEnabled)
	{
		user.isSoundEnabled = isEnabled;
		// Only the sound setting is written here, right away.
		PlayerPrefs.SetInt ("UR_Sound", isEnabled ? 1 : 0);
	}

	public void UnlockCar (Car car)
	{
		user.carsOwned.Add (car);
		SaveUser ();
	}

	/// <summary>
	/// The level only rises, and nothing is saved until SaveUser runs.
	/// </summary>
	public void UnlockLevel (int level)
	{
		if (level > user.levelUnlocked) {
			user.levelUnlocked = level;
		}
	}

	public void SaveUser ()
	{
		PlayerPrefs.SetInt ("UR_Coins", user.coins);
		PlayerPrefs.SetInt ("UR_Sound", user.isSoundEnabled ? 1 : 0);
		PlayerPrefs.SetInt ("UR_Avatar", user.currentAvatarId);
		PlayerPrefs.SetInt ("UR_LevelUnlocked", user.levelUnlocked);
		SaveCars ();
	}

	public void SaveCars ()
	{
		PlayerPrefs.SetInt ("UR_CurrentCar", user.currentCarId);
		// Owned cars are only ever marked with 1, never cleared.
		foreach (Car car in user.carsOwned) {
			PlayerPrefs.SetInt ("UR_Car" + car.id, 1);
		}
	}
}
