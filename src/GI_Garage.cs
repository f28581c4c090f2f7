using UnityEngine;

/// <summary>
/// The garage scene: its two cameras and one object a car, of which one is shown.
/// </summary>
public class GI_Garage : MonoBehaviour
{
	public GameObject cameraMoving3D;
	public GameObject cameraStill3D;

	// In the order of GameData's cars.
	public GameObject[] cars;
	public GameObject currentCarObject;
	public Car myCar;

	// Hides every car and returns the object of the chosen one, which the caller shows.
	public GameObject ShowCarById (int id)
	{
		foreach (GameObject car in cars) {
			car.SetActive (false);
		}

		myCar = GameData.instance.cars [id];
		currentCarObject = cars [id];

		return currentCarObject;
	}

	public void SetActiveTrue (GameObject carObject)
	{
		carObject.SetActive (true);
	}

	public GameObject ShowCurrentCar ()
	{
		return ShowCarById (GAME.instance.user.currentCarId);
	}
}
