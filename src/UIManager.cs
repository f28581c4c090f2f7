using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Menu panels: one open at a time, with a history for the back button.
/// </summary>
public class UIManager : MonoBehaviour
{
	public enum PANELNAME
	{
		PANEL_MAINMENU,
		PANEL_CARSELECTION,
		PANEL_LEVELSELECTION,
		PANEL_TOP,
		PANEL_BOTTOM
	}

	public static UIManager instance;

	// In PANELNAME order.
	public GameObject[] panels;

	private PANELNAME currentPanel = PANELNAME.PANEL_MAINMENU;
	private Stack<PANELNAME> history = new Stack<PANELNAME> ();

	void Awake ()
	{
		instance = this;
	}

	public GameObject GetPanel (PANELNAME panelName)
	{
		return panels [(int)panelName];
	}

	public PANELNAME GetCurrentPanel ()
	{
		return currentPanel;
	}

	// Going back doesn't remember the panel left, so back steps through the history once.
	public void OpenPanel (PANELNAME panelName, bool isBack)
	{
		GetPanel (currentPanel).SetActive (false);

		if (!isBack) {
			history.Push (currentPanel);
		}

		currentPanel = panelName;
		GetPanel (currentPanel).SetActive (true);
	}

	public void BackButtonClicked ()
	{
		if (history.Count > 0) {
			OpenPanel (history.Pop (), true);
		}
	}
}
