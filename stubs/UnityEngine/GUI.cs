// A plain stand-in for the Unity engine: the immediate-mode GUI draws nothing. TextField takes
// the text that the host types into the field last tapped; Button reports a tap inside its rect.
// GUI rects have their origin at the top left of the screen.
using System;
using System.Text;

namespace UnityEngine
{
	public class GUIStyleState
	{
		public Color textColor { get; set; } = Color.black;
		public Texture2D background { get; set; }
	}

	public class RectOffset
	{
		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
		public RectOffset() { }
		public RectOffset(int aLeft, int aRight, int aTop, int aBottom)
		{
			left = aLeft;
			right = aRight;
			top = aTop;
			bottom = aBottom;
		}
	}

	public enum ImagePosition { ImageLeft = 0, ImageAbove = 1, ImageOnly = 2, TextOnly = 3 }
	public enum TextClipping { Overflow = 0, Clip = 1 }

	public class GUIStyle
	{
		public GUIStyle() { }
		public GUIStyle(GUIStyle other)
		{
			if (other == null) return;
			name = other.name;
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			richText = other.richText;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			normal.textColor = other.normal.textColor;
			normal.background = other.normal.background;
		}

		public string name { get; set; } = "";
		public Font font { get; set; }
		public int fontSize { get; set; }
		public FontStyle fontStyle { get; set; }
		public TextAnchor alignment { get; set; }
		public bool wordWrap { get; set; }
		public bool richText { get; set; }
		public bool stretchWidth { get; set; } = true;
		public bool stretchHeight { get; set; }
		public float fixedWidth { get; set; }
		public float fixedHeight { get; set; }
		public TextClipping clipping { get; set; }
		public ImagePosition imagePosition { get; set; }
		public Vector2 contentOffset { get; set; }
		public GUIStyleState normal { get; set; } = new GUIStyleState();
		public GUIStyleState hover { get; set; } = new GUIStyleState();
		public GUIStyleState active { get; set; } = new GUIStyleState();
		public GUIStyleState focused { get; set; } = new GUIStyleState();
		public GUIStyleState onNormal { get; set; } = new GUIStyleState();
		public GUIStyleState onHover { get; set; } = new GUIStyleState();
		public GUIStyleState onActive { get; set; } = new GUIStyleState();
		public GUIStyleState onFocused { get; set; } = new GUIStyleState();
		public RectOffset border { get; set; } = new RectOffset();
		public RectOffset margin { get; set; } = new RectOffset();
		public RectOffset padding { get; set; } = new RectOffset();
		public RectOffset overflow { get; set; } = new RectOffset();
		public float lineHeight { get { return fontSize > 0 ? fontSize : 16; } }

		public static GUIStyle none { get { return new GUIStyle(); } }

		// A plain measure: each character half the font size wide, one line high.
		public Vector2 CalcSize(GUIContent content)
		{
			string t = content == null || content.text == null ? "" : content.text;
			float h = lineHeight;
			return new Vector2(t.Length * h * 0.5f + padding.horizontal, h + padding.vertical);
		}
		public float CalcHeight(GUIContent content, float width) { return CalcSize(content).y; }

		public static implicit operator GUIStyle(string str)
		{
			GUISkin s = GUI.skin;
			return s != null ? s.GetStyle(str) : new GUIStyle();
		}
	}

	public class GUIContent
	{
		public string text { get; set; } = "";
		public Texture image { get; set; }
		public string tooltip { get; set; } = "";

		public static GUIContent none { get { return new GUIContent(); } }

		public GUIContent() { }
		public GUIContent(string aText) { text = aText ?? ""; }
		public GUIContent(Texture aImage) { image = aImage; }
		public GUIContent(string aText, Texture aImage)
		{
			text = aText ?? "";
			image = aImage;
		}
		public GUIContent(string aText, string aTooltip)
		{
			text = aText ?? "";
			tooltip = aTooltip ?? "";
		}
		public GUIContent(GUIContent src)
		{
			text = src.text;
			image = src.image;
			tooltip = src.tooltip;
		}
	}

	public sealed class GUISettings
	{
		public bool doubleClickSelectsWord { get; set; } = true;
		public bool tripleClickSelectsLine { get; set; } = true;
		public Color cursorColor { get; set; } = Color.white;
		public float cursorFlashSpeed { get; set; } = -1f;
		public Color selectionColor { get; set; } = new Color(0.5f, 0.5f, 1f);
	}

	public class GUISkin : ScriptableObject
	{
		public Font font { get; set; }
		public GUIStyle box { get; set; } = new GUIStyle { name = "box" };
		public GUIStyle label { get; set; } = new GUIStyle { name = "label" };
		public GUIStyle textField { get; set; } = new GUIStyle { name = "textfield" };
		public GUIStyle textArea { get; set; } = new GUIStyle { name = "textarea" };
		public GUIStyle button { get; set; } = new GUIStyle { name = "button" };
		public GUIStyle toggle { get; set; } = new GUIStyle { name = "toggle" };
		public GUIStyle window { get; set; } = new GUIStyle { name = "window" };
		public GUIStyle horizontalSlider { get; set; } = new GUIStyle { name = "horizontalslider" };
		public GUIStyle horizontalSliderThumb { get; set; } = new GUIStyle { name = "horizontalsliderthumb" };
		public GUIStyle verticalSlider { get; set; } = new GUIStyle { name = "verticalslider" };
		public GUIStyle verticalSliderThumb { get; set; } = new GUIStyle { name = "verticalsliderthumb" };
		public GUIStyle[] customStyles { get; set; } = new GUIStyle[0];
		public GUISettings settings { get; } = new GUISettings();

		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s = FindStyle(styleName);
			if (s == null)
			{
				Debug.LogWarning("Unable to find style '" + styleName + "' in skin '" + name + "'");
				return new GUIStyle();
			}
			return s;
		}

		public GUIStyle FindStyle(string styleName)
		{
			foreach (GUIStyle s in new[] { box, label, textField, textArea, button, toggle, window, horizontalSlider, horizontalSliderThumb, verticalSlider, verticalSliderThumb })
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			foreach (GUIStyle s in customStyles)
				if (s != null && string.Equals(s.name, styleName, StringComparison.OrdinalIgnoreCase)) return s;
			return null;
		}
	}

	public enum ScaleMode { StretchToFill = 0, ScaleAndCrop = 1, ScaleToFit = 2 }

	public class GUI
	{
		static GUISkin s_Skin;
		static GUISkin s_DefaultSkin;

		// The field that the last tap focused: its place among this frame's TextFields and its rect.
		static int s_FocusedIndex = -1;
		static Rect s_FocusedRect;
		static readonly StringBuilder s_Typed = new StringBuilder();

		// This frame's GUI pass.
		static int s_TextFieldIndex;
		static bool s_HasTap;
		static bool s_TapBegan;
		static Vector2 s_TapPoint;
		static bool s_TapTakenByField;

		public static GUISkin skin
		{
			get
			{
				if (s_Skin != null) return s_Skin;
				if (s_DefaultSkin == null) s_DefaultSkin = ScriptableObject.CreateInstance<GUISkin>();
				return s_DefaultSkin;
			}
			set { s_Skin = value; }
		}
		public static Color color { get; set; } = Color.white;
		public static Color backgroundColor { get; set; } = Color.white;
		public static Color contentColor { get; set; } = Color.white;
		public static bool enabled { get; set; } = true;
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static string tooltip { get; set; } = "";
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;

		// Text into the focused field (a '\b' takes back one character).
		public static void TypeText(string aText)
		{
			if (aText != null) s_Typed.Append(aText);
		}

		internal static void BeginFrame()
		{
			s_TextFieldIndex = 0;
			s_TapTakenByField = false;
			Touch t;
			s_HasTap = Input.TryGetTouch(out t);
			s_TapBegan = s_HasTap && t.phase == TouchPhase.Began;
			s_TapPoint = s_HasTap ? new Vector2(t.position.x, Screen.height - t.position.y) : Vector2.zero;
			changed = false;
		}

		internal static void EndFrame()
		{
			// A tap outside every text field takes the focus away.
			if (s_TapBegan && !s_TapTakenByField) s_FocusedIndex = -1;
		}

		internal static void Reset()
		{
			s_FocusedIndex = -1;
			s_Typed.Clear();
			s_Skin = null;
			s_HasTap = s_TapBegan = false;
			color = backgroundColor = contentColor = Color.white;
			enabled = true;
			changed = false;
			matrix = Matrix4x4.identity;
		}

		static bool TapEndedIn(Rect r)
		{
			return enabled && s_HasTap && !s_TapBegan && r.Contains(s_TapPoint);
		}

		// Text fields ------------------------------------------------------------------------

		public static string TextField(Rect position, string text) { return TextField(position, text, -1, skin.textField); }
		public static string TextField(Rect position, string text, int maxLength) { return TextField(position, text, maxLength, skin.textField); }
		public static string TextField(Rect position, string text, GUIStyle style) { return TextField(position, text, -1, style); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			int index = s_TextFieldIndex++;
			text = text ?? "";
			if (s_TapBegan && enabled && !s_TapTakenByField && position.Contains(s_TapPoint))
			{
				s_FocusedIndex = index;
				s_FocusedRect = position;
				s_TapTakenByField = true;
			}
			if (index != s_FocusedIndex || s_Typed.Length == 0 || !enabled) return text;
			s_FocusedRect = position;
			StringBuilder sb = new StringBuilder(text);
			foreach (char c in s_Typed.ToString())
			{
				if (c == '\b') { if (sb.Length > 0) sb.Length--; }
				else if (c != '\r' && c != '\n') sb.Append(c);
			}
			s_Typed.Clear();
			if (maxLength >= 0 && sb.Length > maxLength) sb.Length = maxLength;
			string result = sb.ToString();
			if (result != text) changed = true;
			return result;
		}
		public static string PasswordField(Rect position, string password, char maskChar) { return TextField(position, password); }
		public static string PasswordField(Rect position, string password, char maskChar, int maxLength) { return TextField(position, password, maxLength); }
		public static string TextArea(Rect position, string text) { return TextField(position, text); }
		public static string TextArea(Rect position, string text, int maxLength) { return TextField(position, text, maxLength); }
		public static string TextArea(Rect position, string text, GUIStyle style) { return TextField(position, text, style); }

		public static void FocusControl(string name) { }
		public static void SetNextControlName(string name) { }
		public static string GetNameOfFocusedControl() { return ""; }

		// Buttons ----------------------------------------------------------------------------

		public static bool Button(Rect position, string text) { return TapEndedIn(position); }
		public static bool Button(Rect position, Texture image) { return TapEndedIn(position); }
		public static bool Button(Rect position, GUIContent content) { return TapEndedIn(position); }
		public static bool Button(Rect position, string text, GUIStyle style) { return TapEndedIn(position); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return TapEndedIn(position); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return TapEndedIn(position); }
		public static bool RepeatButton(Rect position, string text) { return enabled && s_HasTap && position.Contains(s_TapPoint); }
		public static bool RepeatButton(Rect position, string text, GUIStyle style) { return RepeatButton(position, text); }

		public static bool Toggle(Rect position, bool value, string text) { return TapEndedIn(position) ? !value : value; }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return Toggle(position, value, text); }
		public static bool Toggle(Rect position, bool value, GUIContent content) { return Toggle(position, value, ""); }

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return value; }

		// Drawing (blank) --------------------------------------------------------------------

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
		public static void Box(Rect position, GUIContent content, GUIStyle style) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend) { }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect) { }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { }
		public static void BeginGroup(Rect position) { }
		public static void BeginGroup(Rect position, GUIStyle style) { }
		public static void EndGroup() { }
		public static void FocusWindow(int windowID) { }
		public static void BringWindowToFront(int windowID) { }
	}
}
