// A plain stand-in for the Unity engine: the immediate-mode GUI keeps its settings and draws nothing; buttons are never pressed.
using System;

namespace UnityEngine
{
	public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
	public enum TextAlignment { Left, Center, Right }
	public enum TextClipping { Overflow, Clip }

	public class Font : Object
	{
		public Material material { get; set; }
	}

	public class GUIContent
	{
		public string text { get; set; } = "";
	}

	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
		public Texture2D background { get; set; }
	}

	public class GUIStyle
	{
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public Font font { get; set; }
		public int fontSize { get; set; }
		public bool wordWrap { get; set; }
		public TextAnchor alignment { get; set; }
		public TextClipping clipping { get; set; }

		// No font is rendered: a line is taken as the font size (13 when none is set), a character as half of it wide.
		int Size { get { return fontSize > 0 ? fontSize : 13; } }
		public float lineHeight { get { return Size; } }
		public float CalcHeight(GUIContent content, float width)
		{
			string t = content == null ? "" : content.text ?? "";
			int perLine = wordWrap ? Math.Max(1, (int)(width / (Size * 0.5f))) : int.MaxValue;
			int lines = 0;
			foreach (string line in t.Split('\n')) lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
			return lines * lineHeight;
		}
	}

	public class GUISkin : Object
	{
		public GUIStyle textField { get; set; } = new GUIStyle();
		public GUIStyle textArea { get; set; } = new GUIStyle();
	}

	public class GUI
	{
		public static Color color { get; set; } = Color.white;
		public static int depth { get; set; }
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		static GUISkin s_Skin;
		public static GUISkin skin { get { return s_Skin ?? (s_Skin = new GUISkin()); } set { s_Skin = value; } }
		/// <summary>
		/// Unity records this name for the next control; this stub discards it.
		/// </summary>
		public static void SetNextControlName(string name) { }

		public static void BeginGroup(Rect position) { Push(position); }
		public static void BeginGroup(Rect position, string text) { Push(position); }
		public static void BeginGroup(Rect position, Texture image) { Push(position); }
		public static void BeginGroup(Rect position, GUIContent content) { Push(position); }
		public static void BeginGroup(Rect position, GUIStyle style) { Push(position); }
		public static void BeginGroup(Rect position, string text, GUIStyle style) { Push(position); }
		public static void BeginGroup(Rect position, Texture image, GUIStyle style) { Push(position); }
		public static void BeginGroup(Rect position, GUIContent content, GUIStyle style) { Push(position); }
		public static void EndGroup() { s_Origin = s_Groups.Count > 0 ? s_Groups.Pop() : Vector2.zero; }

		/// <summary>
		/// The scroll position comes back unchanged and nothing is clipped, whereas Unity returns
		/// the position as moved by the user's scrolling.
		/// </summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect) { return scrollPosition; }
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical) { return scrollPosition; }
		public static void EndScrollView() { }

		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, Texture image) { }
		public static void Label(Rect position, GUIContent content) { }
		public static void Label(Rect position, string text, GUIStyle style) { }
		public static void Label(Rect position, Texture image, GUIStyle style) { }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { }

		public static void Box(Rect position, string text) { }
		public static void Box(Rect position, Texture image) { }
		public static void Box(Rect position, GUIContent content) { }
		public static void Box(Rect position, string text, GUIStyle style) { }
		public static void Box(Rect position, Texture image, GUIStyle style) { }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { }

		public static void DrawTexture(Rect position, Texture image) { }

		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, Texture image) { return false; }
		public static bool Button(Rect position, GUIContent content) { return false; }
		public static bool Button(Rect position, string text, GUIStyle style) { return false; }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return false; }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return false; }

		/// <summary>
		/// The value never flips here; Unity returns it inverted when the toggle is clicked.
		/// </summary>
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static bool Toggle(Rect position, bool value, Texture image) { return value; }
		public static bool Toggle(Rect position, bool value, GUIContent content) { return value; }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return value; }
		public static bool Toggle(Rect position, bool value, Texture image, GUIStyle style) { return value; }
		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) { return value; }

		public static string TextField(Rect position, string text) { return Edit(position, text, -1); }
		public static string TextField(Rect position, string text, int maxLength) { return Edit(position, text, maxLength); }
		public static string TextField(Rect position, string text, GUIStyle style) { return Edit(position, text, -1); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return Edit(position, text, maxLength); }
		/// <summary>
		/// Unity's text area takes Return as a new line, but Edit drops '\n' and '\r' for every
		/// field here, so typed text never gains a line break.
		/// </summary>
		public static string TextArea(Rect position, string text, int maxLength) { return Edit(position, text, maxLength); }
		/// <summary>
		/// maskChar is ignored since nothing is drawn; as in Unity, the unmasked text is what comes
		/// back.
		/// </summary>
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength) { return Edit(position, password, maxLength); }

		// Keyboard focus as in Unity: a text field takes it when the mouse goes down inside it (in screen space, through the
		// groups and GUI.matrix), and the characters typed this frame (Input.inputString; '\b' deletes) go to that field.
		static readonly System.Collections.Generic.Stack<Vector2> s_Groups = new System.Collections.Generic.Stack<Vector2>();
		static Vector2 s_Origin;
		static Vector4 s_Focus = new Vector4(float.NaN, 0, 0, 0);
		static void Push(Rect position) { s_Groups.Push(s_Origin); s_Origin = new Vector2(s_Origin.x + position.x, s_Origin.y + position.y); }
		static string Edit(Rect position, string text, int maxLength)
		{
			Vector4 field = new Vector4(s_Origin.x + position.x, s_Origin.y + position.y, position.width, position.height);
			if (Input.GetMouseButtonDown(0))
			{
				Vector3 m = matrix.inverse.MultiplyPoint(new Vector3(Input.mousePosition.x, Screen.height - Input.mousePosition.y, 0f));
				bool inside = m.x >= field.x && m.x < field.x + field.z && m.y >= field.y && m.y < field.y + field.w;
				if (inside) s_Focus = field; else if (s_Focus.Equals(field)) s_Focus.x = float.NaN;
			}
			if (s_Focus.Equals(field))
				foreach (char c in Input.inputString)
					text = c == '\b' ? (string.IsNullOrEmpty(text) ? text : text.Substring(0, text.Length - 1)) : c == '\n' || c == '\r' ? text : text + c;
			return Cut(text, maxLength);
		}
		static string Cut(string text, int maxLength) { return text != null && maxLength >= 0 && text.Length > maxLength ? text.Substring(0, maxLength) : text; }
	}
}
