// A plain stand-in for the Unity engine's UI, not the engine: controls keep plain values and raise
// no events; the host calls the scripts' handlers as the engine's event system would.
namespace UnityEngine.UI
{
	public class Image : Behaviour
	{
		public Sprite sprite;
	}

	public class Button : Behaviour
	{
		// The Image on the button's own GameObject.
		public Image image => GetComponent<Image> ();
	}

	public class Text : Behaviour
	{
		public string text;
	}

	public class Slider : Behaviour
	{
		public float value;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}
}
