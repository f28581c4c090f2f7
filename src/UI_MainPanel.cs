/*
 * Switches the garage to its moving camera and displays the player's current car whenever this
 * panel is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MainPanel : MonoBehaviour 
{
	public GI_Garage GIGarage;

	void OnEnable()
	{
		GIGarage.cameraMoving3D.gameObject.SetActive(true);
		GIGarage.cameraStill3D.gameObject.SetActive(false);

		GIGarage.SetActiveTrue(GIGarage.ShowCurrentCar());
	}

	void Update() 
	{
	
	}
}
