/*
 * Drives the garage's car-picker screen: OnEnable loads the player's current car, switches the
 * garage to its still camera and requests an interstitial ad. NextCar and PreviousCar step an
 * index that wraps around the car list, then ShowCurrentCar asks the garage to display that car
 * and refreshes the panel. UpdateCarDetails reads the garage's myCar, not the index, so the garage
 * must update it before the refresh. Browsing onto an owned car makes it the user's current car
 * and saves; an unowned car shows the buy button with its price.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UI_CarSelection : MonoBehaviour
{
	/// <summary>
	/// Index into GameData.instance.cars of the car being viewed.
	/// </summary>
	public int currentCar;
	public GameObject carsParent;
	public GameObject currentCarObject;
	public Image imageBrakes;
	public Image imageTopSpeed;
	public Image imageHandling;
	public Image imageNitro;
	public Image imageLocked;
	public Text textNameOfCar;
	public GI_Garage GIGarage;
	
	void OnEnable()
	{
		GameObject panel = UIManager.instance.GetPanel(UIManager.PANELNAME.PANEL_BOTTOM);
		panel.GetComponent<UI_BottomBar>().HideButtons();

		currentCar = GAME.instance.user.currentCarId;
		currentCarObject = GIGarage.currentCarObject;

		UpdateCarDetails();

		GIGarage.cameraMoving3D.gameObject.SetActive(false);
		GIGarage.cameraStill3D.gameObject.SetActive(true);


		FindObjectOfType<AdmobReq>().ShowInterstitial();
	}


	public void NextCar()
	{
		// Wraps forward, e.g. with 5 cars, index 4 becomes 5 and resets to 0.
		currentCar++;

		if(currentCar >= GameData.instance.cars.Count)
		{
			currentCar = 0;
		}

		ShowCurrentCar();
	}
	public void PreviousCar()
	{
		currentCar--;
		
		// Wraps backward, e.g. with 5 cars, index 0 becomes -1 and resets to 4.
		if(currentCar < 0)
		{
			currentCar = GameData.instance.cars.Count-1;
		}

		ShowCurrentCar();
	}

	void ShowCurrentCar()
	{
		currentCarObject = GIGarage.ShowCarById(currentCar);
		GIGarage.SetActiveTrue(currentCarObject);

		UpdateCarDetails();
	}

	public void Button_Buy_Clicked()
	{
		Car thisCar = GIGarage.myCar;

		// Exactly enough coins is accepted, since the check is >=.
		if(GAME.instance.user.coins >= thisCar.carPrice)
		{
			// proceed puchase
			GAME.instance.user.coins -= thisCar.carPrice;
			Debug.Log("Unlocking Car " + thisCar.carName);
			GAME.instance.UnlockCar(thisCar);
			// Refreshes the panel so the owned or locked state is rechecked after UnlockCar.
			UpdateCarDetails();

			// update all coins here
			GameObject panel = UIManager.instance.GetPanel(UIManager.PANELNAME.PANEL_TOP);
			// The coin label lives on the top bar, so it is refreshed separately from this panel.
			panel.GetComponent<UI_TopBar>().UpdateUserDetails();
		}
		else
		{
			Debug.Log("Not enough cash to unlock this car");
		}
	}

	void UpdateCarDetails()
	{
		Car thisCar = GIGarage.myCar;

		// Stats map onto a 0..20 scale, e.g. brakes 15 gives a fill of 0.75.
		imageBrakes.fillAmount = thisCar.brakes / 20.0f;
		imageTopSpeed.fillAmount = thisCar.topSpeed / 20.0f;
		imageNitro.fillAmount = thisCar.nitro / 20.0f;
		imageHandling.fillAmount = thisCar.handling / 20.0f;
		
		textNameOfCar.text = thisCar.carName.ToUpper();

		// check if this is owned
		if(GAME.instance.user.carsOwned.Find(p=>p.id == thisCar.id) != null)
		{
			GameObject panel = UIManager.instance.GetPanel(UIManager.PANELNAME.PANEL_BOTTOM);
			panel.GetComponent<UI_BottomBar>().HideBuyButton();

			imageLocked.gameObject.SetActive(false);

			// Merely viewing an owned car selects it and saves the selection.
			GAME.instance.user.currentCarId = thisCar.id;
			GAME.instance.SaveCars();
		}
		else
		{
			GameObject panel = UIManager.instance.GetPanel(UIManager.PANELNAME.PANEL_BOTTOM);
			panel.GetComponent<UI_BottomBar>().ShowBuyButton(thisCar.carPrice);
			
			imageLocked.gameObject.SetActive(true);
		}
	}
}
