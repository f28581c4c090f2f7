// The engine's part, played by a console program: builds the menu and track scenes from code and
// wires them as the Inspector would, runs frames, and takes clicks as typed commands:
//   <object> <method> [int]   calls that public method on the active object (a click)
//   wait <seconds>            runs 0.05 s frames
//   show                      prints each active object with its text, fill and sprite
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	/// <summary>
	/// Length in seconds of each simulated frame; every command ends with one such frame, and
	/// "wait" runs a whole number of them.
	/// </summary>
	const float frame = 0.05f;
	/// <summary>
	/// The public field types that Finish fills with a new child; any other field type, such as
	/// GoogleAnalyticsV4 or Sprite, has to be set by hand.
	/// </summary>
	static readonly Type[] filledTypes = { typeof (Text), typeof (Image), typeof (Button), typeof (GameObject) };
	// The object that each child was made for; a child is shown only while its owner is active.
	static readonly Dictionary<GameObject, GameObject> owners = new Dictionary<GameObject, GameObject> ();
	/// <summary>
	/// Components built since the last Finish, which still need their empty fields filled; Finish
	/// empties the list.
	/// </summary>
	static readonly List<Component> made = new List<Component> ();

	public static void Main ()
	{
		Start ();
		// ReadLine gives null at the end of input, which ends the program.
		for (string line; (line = Console.ReadLine ()) != null;) {
			Run (line);
		}
	}

	// Loads the menu in a first frame.
	public static void Start ()
	{
		// Engine.Frame calls this after destroying every object not marked by DontDestroyOnLoad,
		// so the old children in owners are gone and the map starts empty.
		Engine.SceneBuilder = level => {
			owners.Clear ();
			if (level == 0) {
				BuildMenu ();
			} else {
				BuildTrack ();
			}
		};
		// LoadLevel only queues the load; Frame(0) then builds the menu and runs the pending
		// Starts without moving the clock.
		Application.LoadLevel (0);
		Engine.Frame (0);
	}

	// One command, then a frame.
	public static void Run (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		try {
			if (words.Length == 0) {
				return;
			} else if (words [0] == "wait") {
				// The wait is rounded to whole frames: "wait 1" gives 1 / 0.05 = 20 frames, and
				// "wait 0.07" gives 1.4, so 1 frame. A missing number throws and is reported
				// below.
				for (int i = (int)Math.Round (float.Parse (words [1], CultureInfo.InvariantCulture) / frame); i > 0; i--) {
					Engine.Frame (frame);
				}
				// Returning here skips the trailing frame, so a wait runs exactly the rounded
				// count.
				return;
			} else if (words [0] == "show") {
				Show ();
			} else {
				Click (words);
			}
		} catch (Exception e) {
			// method.Invoke wraps what the game throws in a TargetInvocationException, so the
			// inner message is the one printed.
			Console.WriteLine ("Error: " + (e.InnerException ?? e).Message);
		}
		// This frame lets coroutines and Starts set off by a click or a show advance before the
		// next command.
		Engine.Frame (frame);
	}

	static void Click (string[] words)
	{
		// Find sees only active objects, so a hidden panel's methods cannot be clicked.
		GameObject target = GameObject.Find (words [0]);
		string methodName = words.Length > 1 ? words [1] : "";
		foreach (MonoBehaviour behaviour in target ? target.GetComponents<MonoBehaviour> () : new MonoBehaviour[0]) {
			// An empty or unknown name gives null and moves on to the next behaviour. A name with
			// overloads throws, which Run reports.
			MethodInfo method = behaviour.GetType ().GetMethod (methodName, BindingFlags.Public | BindingFlags.Instance);
			if (method != null) {
				// Each parameter takes the next word, converted to its type: "Panel Open 2" passes
				// 2 to an int parameter. Too few words throw an index error.
				method.Invoke (behaviour, method.GetParameters ().Select ((p, i) => Convert.ChangeType (words [2 + i], p.ParameterType)).ToArray ());
				return;
			}
		}
		Console.WriteLine ("No active object '" + words [0] + "' with a method '" + methodName + "'");
	}

	static void Show ()
	{
		Console.WriteLine ("Scene " + Application.levels [Application.loadedLevel]);
		foreach (GameObject shown in UnityEngine.Object.FindObjectsOfType<GameObject> ()) {
			owners.TryGetValue (shown, out GameObject owner);
			// A child made by Finish is active itself, so it is hidden here while its owner is
			// inactive. Objects made inactive are already left out by FindObjectsOfType.
			if (owner && !owner.activeSelf) {
				continue;
			}
			string line = owner ? owner.name + "." + shown.name : shown.name;
			Text text = shown.GetComponent<Text> ();
			Image image = shown.GetComponent<Image> ();
			if (text) {
				line += " \"" + text.text + "\"";
			}
			if (image) {
				// The format drops trailing zeros, so a fill of 0.66666 prints as 0.667 and a fill
				// of 1 prints as 1.
				line += " fill " + image.fillAmount.ToString ("0.###", CultureInfo.InvariantCulture) + (image.sprite ? " sprite " + image.sprite.name : "");
			}
			Console.WriteLine (line);
		}
	}

	static void BuildMenu ()
	{
		GameData gameData = Make<GameData> ("GameData");
		GAME game = Make<GAME> ("GAME");
		SFXManager sfx = Make<SFXManager> ("SFXManager");
		sfx.gameObject.AddComponent<AudioSource> ();
		SocialManager social = Make<SocialManager> ("SocialManager");
		social.gameTitle = "Racing";
		social.shareMessage = "Race me!";
		social.sharePicture = "https://example.com/racing.png";
		InAppManager inApp = Make<InAppManager> ("InAppManager");
		AdmobReq admob = Make<AdmobReq> ("AdmobReq");
		AdsManager ads = Make<AdsManager> ("AdsManager");
		analytc analytics = Make<analytc> ("analytc");
		// This is set by hand, since Finish fills only Text, Image, Button and GameObject fields.
		analytics.analiytics = analytics.gameObject.AddComponent<GoogleAnalyticsV4> ();

		GI_Garage garage = Make<GI_Garage> ("GI_Garage");
		// The GameData object has not woken yet, but its cars list exists from its field
		// initializer, so this gives one inactive object per car, Car0 to Car4, in id order.
		garage.cars = gameData.cars.Select (car => Plain ("Car" + car.id, false)).ToArray ();
		UIManager ui = Make<UIManager> ("UIManager");
		UI_MainPanel main = Make<UI_MainPanel> ("MainPanel");
		UI_CarSelection carSelection = Make<UI_CarSelection> ("CarSelection");
		UI_TopBar top = Make<UI_TopBar> ("TopBar");
		UI_BottomBar bottom = Make<UI_BottomBar> ("BottomBar");
		main.GIGarage = carSelection.GIGarage = garage;
		bottom.spriteSoundOn = new Sprite { name = "SoundOn" };
		bottom.spriteSoundOff = new Sprite { name = "SoundOff" };
		// The order must match UIManager.PANELNAME, because GetPanel indexes this array by the
		// enum value.
		ui.panels = new[] { main.gameObject, carSelection.gameObject, Plain ("LevelSelection", false), top.gameObject, bottom.gameObject };

		// Activation runs Awake at once. GameData comes before GAME because GAME's LoadUser reads
		// GameData.instance.cars. When the menu loads again, each new singleton copy finds the
		// kept one and destroys itself.
		Finish (gameData, game, sfx, social, inApp, admob, ads, analytics, garage, ui, main, top, bottom);
		// These buttons exist only after Finish has made them, and they are created active.
		bottom.buttonBack.gameObject.SetActive (false);
		bottom.buttonBuyCar.gameObject.SetActive (false);
	}

	static void BuildTrack ()
	{
		RaceManager raceManager = Make<RaceManager> ("RaceManager");
		// Only the first camera is active, which matches RaceManager's starting camera index of 0.
		raceManager.cameras = new[] { Plain ("Camera0", true), Plain ("Camera1", false) };
		RaceUI raceUI = Make<RaceUI> ("RaceUI");
		raceUI.startLights = Plain ("StartLights", true);
		raceUI.lights = new[] { Plain ("Light0", false), Plain ("Light1", false), Plain ("Light2", false) };
		foreach (GameObject light in raceUI.lights) {
			// Each light is listed only while StartLights is active. Finish leaves these fields
			// alone because they are already set.
			owners [light] = raceUI.startLights;
		}
		UI_WinPanel winPanel = Make<UI_WinPanel> ("WonPanel");
		raceUI.wonPanel = winPanel.gameObject;
		raceUI.lostPanel = Plain ("LostPanel", false);
		raceUI.pausePanel = Plain ("PausePanel", false);
		AdmobReq admob = Make<AdmobReq> ("AdmobReq");

		// RaceManager's Awake reads GAME and GameData, which are kept from the menu scene.
		Finish (raceManager, raceUI, admob);
	}

	static T Make<T> (string name) where T : Component, new ()
	{
		// The object starts inactive so that Awake waits until Finish has filled the fields.
		T component = Plain (name, false).AddComponent<T> ();
		made.Add (component);
		return component;
	}

	static GameObject Plain (string name, bool active)
	{
		GameObject gameObject = new GameObject (name);
		gameObject.SetActive (active);
		return gameObject;
	}

	// Fills each null Text, Image, Button or GameObject field of what was made with a child named
	// after the field, then activates the given objects in order.
	static void Finish (params Component[] activeOnes)
	{
		foreach (Component component in made) {
			foreach (FieldInfo field in component.GetType ().GetFields (BindingFlags.Public | BindingFlags.Instance)
					.Where (f => filledTypes.Contains (f.FieldType) && f.GetValue (component) == null)) {
				GameObject child = new GameObject (field.Name);
				owners [child] = component.gameObject;
				// The Image is added first so that Button.image, which looks up an Image on the
				// same object, finds one.
				if (field.FieldType == typeof (Button)) {
					child.AddComponent<Image> ();
				}
				// A GameObject field takes the child itself. For any other type, the generic
				// AddComponent is built at run time, since the type is known only from the field.
				field.SetValue (component, field.FieldType == typeof (GameObject) ? child
					: typeof (GameObject).GetMethod ("AddComponent").MakeGenericMethod (field.FieldType).Invoke (child, null));
			}
		}
		// Clearing the list keeps the next scene's Finish from going back over components that
		// have since been destroyed.
		made.Clear ();
		foreach (Component component in activeOnes) {
			component.gameObject.SetActive (true);
		}
	}
}
