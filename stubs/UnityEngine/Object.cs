// Stand-in for the Unity engine (not the engine): its objects, components and their lifecycle,
// only as far as the game's scripts call them. Engine.cs runs the frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		public string name;
		internal bool destroyed;

		// As in the engine, a destroyed object tests false.
		public static implicit operator bool (Object o)
		{
			return !ReferenceEquals (o, null) && !o.destroyed;
		}

		public static void Destroy (GameObject gameObject)
		{
			gameObject.destroyed = true;
			gameObject.components.ForEach (c => c.destroyed = true);
			GameObject.all.Remove (gameObject);
		}

		public static void DontDestroyOnLoad (GameObject target)
		{
			target.kept = true;
		}

		public static T FindObjectOfType<T> () where T : Object
		{
			return FindObjectsOfType<T> ().FirstOrDefault ();
		}

		// Objects and components of active, live objects.
		public static T[] FindObjectsOfType<T> () where T : Object
		{
			return GameObject.all.Where (g => g.activeSelf)
				.SelectMany (g => g.components.Cast<Object> ().Prepend (g)).OfType<T> ().ToArray ();
		}
	}

	public class GameObject : Object
	{
		internal static List<GameObject> all = new List<GameObject> ();
		internal List<Component> components = new List<Component> ();
		internal bool kept;

		public bool activeSelf { get; private set; }
		public GameObject gameObject { get { return this; } }

		public GameObject (string name)
		{
			this.name = name;
			activeSelf = true;
			all.Add (this);
		}

		public T AddComponent<T> () where T : Component, new ()
		{
			T component = new T { name = name, gameObject = this };
			components.Add (component);
			if (activeSelf) {
				Engine.Enable (component);
			}
			return component;
		}

		public T GetComponent<T> () where T : Component
		{
			return components.OfType<T> ().FirstOrDefault ();
		}

		public T[] GetComponents<T> () where T : Component
		{
			return components.OfType<T> ().ToArray ();
		}

		public static GameObject Find (string name)
		{
			return all.FirstOrDefault (g => g.activeSelf && g.name == name);
		}

		// Activation wakes each component once and enables it every time; a destroyed object
		// gets no further calls.
		public void SetActive (bool value)
		{
			if (activeSelf == value || destroyed) {
				return;
			}
			activeSelf = value;
			if (value) {
				foreach (Component component in components.ToArray ()) {
					if (this) {
						Engine.Enable (component);
					}
				}
			}
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public T GetComponent<T> () where T : Component
		{
			return gameObject.GetComponent<T> ();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awake, started;

		public void StartCoroutine (string methodName, object value = null)
		{
			Engine.StartCoroutine (this, methodName, value);
		}

		// Stops every running coroutine of that name on this behaviour.
		public void StopCoroutine (string methodName)
		{
			Engine.coroutines.RemoveAll (r => r.owner == this && r.name == methodName);
		}
	}
}
