// Stand-in for Unity's UI components (UnityEngine.UI): only the members the game uses, plus
// `enabled`. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Button : Behaviour { }

	public class ScrollRect : Behaviour { }

	public class Outline : Behaviour { }
}
