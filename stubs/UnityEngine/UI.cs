// Stand-in for the Unity engine's UI components (not the engine): what the game reads and sets.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = "";
	}

	public class Image : Component
	{
		public float fillAmount = 1.0f;
		public Sprite sprite;
	}

	// The button's picture is the Image on the button's object.
	public class Button : Component
	{
		public Image image { get { return GetComponent<Image> (); } }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem
	{
	}
}
