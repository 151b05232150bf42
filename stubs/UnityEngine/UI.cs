// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems) and the namespace
// UnityEngine.SceneManagement that the scripts import. The components keep what the game sets;
// nothing is laid out or drawn, and no pointer events are raised. Left out: every member the game does not call.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public Font font;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public struct ColorBlock
	{
		public Color normalColor;
	}

	public class Button : Behaviour
	{
		public ColorBlock colors = new ColorBlock { normalColor = Color.white };
	}

	public class Slider : Behaviour
	{
		internal float minValue = 0f, maxValue = 1f;
		float current;
		public float value
		{
			get { return current; }
			set { current = value < minValue ? minValue : value > maxValue ? maxValue : value; }
		}
		public float normalizedValue { get { return maxValue == minValue ? 0f : (current - minValue) / (maxValue - minValue); } }
	}
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour
	{
		internal GameObject selected;
		public void SetSelectedGameObject(GameObject selected) { this.selected = selected; }
	}
}

namespace UnityEngine.SceneManagement
{
	// imported by the scripts; none of its members are called
	public static class SceneManager { }
}
