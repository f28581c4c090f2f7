/*
 * Starts an analytics session and logs the menu screen once on Start.
 */
using UnityEngine;

public class analytc : MonoBehaviour {

    public GoogleAnalyticsV4 analiytics;
	// Use this for initialization
	void Start () {
        analiytics.StartSession();
        analiytics.LogScreen("menu");
	}
}
