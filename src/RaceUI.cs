/*
 * Drives the in-race HUD through self-restarting coroutines that are started in Start: a seconds
 * counter, a HUD refresh, the start-light countdown and the NOS gauge. It passes NOS, camera,
 * reset and scene changes to the RaceManager that Start finds by name. It also shows the pause,
 * won and lost panels, and it controls Time.timeScale, which pausing sets to zero.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class RaceUI : MonoBehaviour
{

	public RaceManager raceManager;
	public GameObject ingamePanel;
	public GameObject pausePanel;
	public GameObject wonPanel;
	public GameObject lostPanel;

	public Text textCurrentLap;
	public Text textPosition;
	public Text textTimer;
	public Image imageNOS;

	public Button buttonNOS;
	public bool isNOSOn;

	private string timerFormatted = string.Empty;

	private int timer;
	/// <summary>
	/// -1 means no lap time is recorded yet.
	/// </summary>
	private int bestLap = -1;
    private int currentCameraIndex;

    public GameObject[] cameras;

    public GameObject startLights;
	public GameObject[] lights;
	private int lightIndex;
	private float nosValue;

	// Use this for initialization
	void Start ()
	{
		raceManager = GameObject.Find ("RaceManager").GetComponent<RaceManager> ();

	
		StartCoroutine ("UpdateTimer", 0);
		StartCoroutine ("UpdateRace");
		StartCoroutine ("SwitchLights");
		StartCoroutine ("UpdateNOS");
	}

	/// <summary>
	/// Each pass runs once and then starts a fresh copy of itself. The gauge starts at zero and
	/// refills only in the RACE state, so NOSOn accepts a press only after about 5 s of racing.
	/// </summary>
	IEnumerator UpdateNOS ()
	{
		// Every 0.05 s the gauge drains 0.01 while boosting, so a full gauge lasts 5 s. It refills
		// 0.001 otherwise, up to full, so refilling from empty to full takes 50 s.
		yield return new WaitForSeconds (0.05f);

		if (raceManager.currentGameState == GAMESTATE.RACE) {
			if (isNOSOn) {
				nosValue -= 0.01f;

				if (nosValue <= 0) {
					NOSOff ();
				}
			} else {
				nosValue = System.Math.Min (nosValue + 0.001f, 1.0f);
			}


			// The last drain can push the value just below zero before NOSOff runs, so
			// out-of-range values are not shown.
			if (nosValue <= 1.0f && nosValue >= 0) {
				imageNOS.fillAmount = nosValue;
			}

		}


		StartCoroutine ("UpdateNOS");
	}

	/// <summary>
	/// The first pass waits zero seconds, and later passes wait 1 s each. The wait uses scaled
	/// time, so the count stops while the game is paused.
	/// </summary>
	IEnumerator UpdateTimer (float delay)
	{
		yield return new WaitForSeconds (delay);

		timer++;
		StartCoroutine ("UpdateTimer", 1);
	}

	IEnumerator UpdateRace ()
	{
		yield return new WaitForSeconds (0.2f);

		// The player's car is added to the opponents, so with 5 opponents the text reads "3/6".
		textPosition.text = raceManager.currentPosition.ToString () + "/" + (raceManager.totalOpponentCars + 1);
		// The lap is shown one-based, so a currentLap of 0 shows "1/3".
		textCurrentLap.text = (raceManager.myCar.currentLap +1)+ "/" + raceManager.totalLaps;

		System.TimeSpan t = System.TimeSpan.FromSeconds (timer);

		// Total minutes, so 3725 s shows "62:05".
		timerFormatted = string.Format ("{0:D2}:{1:D2}", (int)t.TotalMinutes, t.Seconds);
		textTimer.text = timerFormatted;


		StartCoroutine ("UpdateRace");
	}



	/// <summary>
	/// Lights 0, 1 and 2 come on one per second. On the fourth tick the light rig is hidden and the
	/// cars are enabled, about 4 s after Start. The lights array needs at least three entries.
	/// </summary>
	IEnumerator SwitchLights ()
	{
		 yield return new WaitForSeconds (1);

		if (lightIndex > 2) {
			startLights.SetActive (false);
			raceManager.EnableAllCars();

		} else {
			lights [lightIndex].SetActive (true);
			lightIndex++;

			StartCoroutine ("SwitchLights");
		}
		
	}



	public void NOSOn ()
	{
		// The boost needs more than a tenth of the gauge. The button stays hidden until NOSOff
		// shows it again.
		if (nosValue > 0.1f){
			isNOSOn = true;
			buttonNOS.gameObject.SetActive(false);
			raceManager.NOSOn ();

			SFXManager.instance.PlaySound("nos");

		}



	}

	public void NOSOff ()
	{


		isNOSOn = false;

		buttonNOS.gameObject.SetActive(true);
		raceManager.NOSOff ();

	}


	public void UpdateLap (int currentLap, int totalLaps)
	{
		if (currentLap > totalLaps) {
			currentLap = totalLaps;
		} else if (currentLap == 0) {
			currentLap = 1;
		}
	}

	public void UpdateBestLap (int time)
	{
		if (bestLap == -1) {
			bestLap = time;

		} else {

			if (time < bestLap) {
				bestLap = time;
			}
		}
	}

	public void UpdateTimer (int time)
	{
	}




	public void RotateNeedle (float angle)
	{
		angle = angle * 0.7f;
	}

	private string GetTimeString (int t)
	{
		System.TimeSpan timeSpan = new System.TimeSpan (0, 0, t);
		// For example, 65 s gives "1:05".
		return string.Format ("{0}:{1:00}", (int)timeSpan.TotalMinutes, timeSpan.Seconds);
	}

	public void ChangeCamera ()
	{


		raceManager.ChangeCamera ();


	}

	public void ResetCar ()
	{
		raceManager.ResetCar ();
	}

	public void ButtonNextLevel ()
	{
		raceManager.ResetAllCars ();
		// timeScale is global and stays the same across scene loads, so it is reset here in case
		// the pause panel set it to zero.
		Time.timeScale = 1.0f;
		Application.LoadLevel (Application.loadedLevel + 1);
	}

	public void ButtonRestartLevel ()
	{
		raceManager.ResetAllCars ();
		Time.timeScale = 1.0f;
		Application.LoadLevel (Application.loadedLevel);
	}

	public void ButtonMainMenu ()
	{
		raceManager.ResetAllCars ();
		Time.timeScale = 1.0f;
		Application.LoadLevel (0);
	}

	public void ShowPausePanel ()
	{
		pausePanel.SetActive(true);
		
		Time.timeScale = 0.0f;
	}

	public void HidePausePanel ()
	{
		Time.timeScale = 1.0f;
		pausePanel.SetActive(false);
	}

	public void ShowWonPanel ()
	{
		// The timer was started by name, so it can be stopped by name. This freezes the final time
		// shown.
		StopCoroutine ("UpdateTimer");
		wonPanel.SetActive (true);
		lostPanel.SetActive (false);

		FindObjectOfType<AdmobReq>().ShowInterstitial();
	}

	public void ShowLostPanel ()
	{
		StopCoroutine ("UpdateTimer");
		wonPanel.SetActive (false);
		lostPanel.SetActive (true);

		FindObjectOfType<AdmobReq>().ShowInterstitial();

		
	}
	
	public void HideWonLostPanel ()
	{
		wonPanel.SetActive (false);
		lostPanel.SetActive (false);
	}

}
