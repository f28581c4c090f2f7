// Stand-in for the Unity engine's services (not the engine): log, saved prefs, resources, sound
// and the platform's leaderboard. Printing is their screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log (object message)
		{
			Console.WriteLine (message);
		}
	}

	// Kept as key=value lines in a file in the working folder, so progress survives a restart.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";

		static Dictionary<string, string> Read ()
		{
			return File.Exists (file) ? File.ReadAllLines (file).Select (l => l.Split ('=', 2)).ToDictionary (p => p [0], p => p [1])
				: new Dictionary<string, string> ();
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Read ().TryGetValue (key, out string value) ? int.Parse (value) : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			Dictionary<string, string> prefs = Read ();
			prefs [key] = value.ToString ();
			File.WriteAllLines (file, prefs.Select (p => p.Key + "=" + p.Value));
		}
	}

	public class Sprite : Object
	{
	}

	public class AudioClip : Object
	{
	}

	public static class Resources
	{
		// A new T named after the path when a file Resources/<path>.* lies beside the program.
		public static T Load<T> (string path) where T : Object, new ()
		{
			string folder = Path.Combine (AppContext.BaseDirectory, "Resources", Path.GetDirectoryName (path));
			bool found = Directory.Exists (folder) && Directory.GetFiles (folder, Path.GetFileName (path) + ".*").Length > 0;
			return found ? new T { name = path } : null;
		}
	}

	public class AudioSource : Component
	{
		public void PlayOneShot (AudioClip clip)
		{
			Console.WriteLine ("Playing sound " + clip.name);
		}
	}

	// The platform's sign-in and leaderboard service.
	public static class Social
	{
		public static void ShowLeaderboardUI ()
		{
			Console.WriteLine ("Showing the leaderboard");
		}
	}
}
