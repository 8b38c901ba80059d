// Stands in for the Unity engine's immediate-mode GUI: what is drawn in a frame is kept in Host.drawn;
// a Button returns true in the frame in which the host's left click lands inside its Rect.
namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor;
	}

	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;
	}

	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset border = new RectOffset();
		public Font font;
		public TextAnchor alignment;
		public bool wordWrap;
	}

	public class GUI
	{
		public static Color color = Color.white;

		public static void Label(Rect position, string text) { Host.draw("label", position, text, null); }
		public static void Label(Rect position, Texture image) { Host.draw("label", position, null, image); }
		public static void Label(Rect position, string text, GUIStyle style) { Host.draw("label", position, text, null); }
		public static bool Button(Rect position, string text) { return Host.draw("button", position, text, null); }
		public static bool Button(Rect position, string text, GUIStyle style) { return Host.draw("button", position, text, null); }
		public static void DrawTexture(Rect position, Texture image) { Host.draw("texture", position, null, image); }

		public static string TextArea(Rect position, string text)
		{
			Host.draw("textarea", position, text, null);
			return text;
		}
	}
}
