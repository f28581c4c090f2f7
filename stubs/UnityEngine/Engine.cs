// Stand-in for the Unity engine (not the engine): the frame loop, coroutines, scaled time and
// scene loading. Engine.Frame is the host's step, not a Unity API; the host builds each scene
// through Engine.SceneBuilder.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum RuntimePlatform { LinuxPlayer, OSXPlayer, IPhonePlayer }

	public static class Time
	{
		public static float timeScale = 1.0f;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds (float seconds)
		{
			this.seconds = seconds;
		}
	}

	public static class Application
	{
		// The build list: index 0 is the menu, TrackN is index N+1.
		public static readonly string[] levels = { "Menu", "Track0", "Track1", "Track2", "Track3", "Track4" };
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static int loadedLevel { get; internal set; }

		public static void OpenURL (string url)
		{
			Console.WriteLine ("Opening " + url);
		}

		public static void Quit ()
		{
			Console.WriteLine ("Quitting the application");
		}

		// The load happens at the end of the frame.
		public static void LoadLevel (int index)
		{
			if (index < 0 || index >= levels.Length) {
				Console.WriteLine ("Error: scene " + index + " is not in the build list");
			} else {
				Engine.pendingLoad = index;
			}
		}

		public static void LoadLevel (string name)
		{
			int index = Array.IndexOf (levels, name);
			if (index < 0) {
				Console.WriteLine ("Error: scene '" + name + "' is not in the build list");
			} else {
				LoadLevel (index);
			}
		}
	}

	public static class Engine
	{
		internal class Routine
		{
			public MonoBehaviour owner;
			public string name;
			public IEnumerator body;
			public double resumeAt;
		}

		public static Action<int> SceneBuilder;
		internal static int pendingLoad = -1;
		internal static List<Routine> coroutines = new List<Routine> ();
		static List<MonoBehaviour> pendingStarts = new List<MonoBehaviour> ();
		static double time;

		// Awake once, OnEnable at every activation, Start once before the next frame.
		internal static void Enable (Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (behaviour == null) {
				return;
			}
			if (!behaviour.awake) {
				behaviour.awake = true;
				Call (behaviour, "Awake");
			}
			if (behaviour) {
				Call (behaviour, "OnEnable");
			}
			if (behaviour && !behaviour.started && !pendingStarts.Contains (behaviour)) {
				pendingStarts.Add (behaviour);
			}
		}

		static void Call (MonoBehaviour behaviour, string method)
		{
			BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
			behaviour.GetType ().GetMethod (method, flags, null, Type.EmptyTypes, null)?.Invoke (behaviour, null);
		}

		internal static void StartCoroutine (MonoBehaviour owner, string name, object value)
		{
			MethodInfo method = owner.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.First (m => m.Name == name && m.ReturnType == typeof (IEnumerator));
			object[] args = method.GetParameters ().Select (p => Convert.ChangeType (value, p.ParameterType)).ToArray ();
			Step (new Routine { owner = owner, name = name, body = (IEnumerator)method.Invoke (owner, args) });
		}

		// Runs the coroutine to its next yield; a WaitForSeconds holds it for that much scaled time.
		static void Step (Routine routine)
		{
			if (routine.body.MoveNext ()) {
				routine.resumeAt = time + ((routine.body.Current as WaitForSeconds)?.seconds ?? 0);
				if (!coroutines.Contains (routine)) {
					coroutines.Add (routine);
				}
			} else {
				coroutines.Remove (routine);
			}
		}

		// Scaled time, due coroutines, a pending load, then the Starts due before the next frame's
		// clicks.
		public static void Frame (float seconds)
		{
			time += seconds * Time.timeScale;
			foreach (Routine routine in coroutines.ToArray ()) {
				if (!routine.owner || !routine.owner.gameObject.activeSelf) {
					coroutines.Remove (routine);
				} else if (coroutines.Contains (routine) && routine.resumeAt <= time + 1e-6) {
					Step (routine);
				}
			}

			if (pendingLoad >= 0) {
				Application.loadedLevel = pendingLoad;
				pendingLoad = -1;
				foreach (GameObject gameObject in GameObject.all.ToArray ()) {
					if (!gameObject.kept) {
						Object.Destroy (gameObject);
					}
				}
				SceneBuilder (Application.loadedLevel);
			}

			pendingStarts.RemoveAll (behaviour => !behaviour);
			foreach (MonoBehaviour behaviour in pendingStarts.Where (b => b.gameObject.activeSelf).ToArray ()) {
				pendingStarts.Remove (behaviour);
				behaviour.started = true;
				Call (behaviour, "Start");
			}
		}
	}
}
