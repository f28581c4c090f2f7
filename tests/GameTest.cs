using System;
using System.Globalization;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test is a new run of the game with no saved progress: the example host builds the scenes
// and runs the frames, and the test reads what a player would see.
public abstract class GameTest
{
	protected const string Race = "BottomBar Button_Race_Clicked";
	protected readonly StringWriter output = new StringWriter ();

	protected GameTest ()
	{
		foreach (GameObject left in UnityEngine.Object.FindObjectsOfType<GameObject> ()) {
			UnityEngine.Object.Destroy (left);
		}
		ForgetStore ();
		File.Delete ("PlayerPrefs.txt");
		Time.timeScale = 1.0f;
		Application.platform = RuntimePlatform.LinuxPlayer;
		StandInStore.approvePurchases = false;
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut (output);
	}

	// The store's controller is static, so it outlives the scenes as it would in one run.
	protected static void ForgetStore ()
	{
		foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" }) {
			typeof (InAppManager).GetField (field, BindingFlags.NonPublic | BindingFlags.Static).SetValue (null, null);
		}
	}

	protected static void Play (params string[] commands)
	{
		Program.Start ();
		Run (commands);
	}

	protected static void Run (params string[] commands)
	{
		foreach (string command in commands) {
			Program.Run (command);
		}
	}

	protected static void StartRace (params string[] commands)
	{
		Play (Race, Race, Race);
		Run (commands);
	}

	protected static T Get<T> () where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T> ();
	}

	protected static string Scene { get { return Application.levels [Application.loadedLevel]; } }

	protected string Printed { get { return output.ToString (); } }
}
