// A plain stand-in for the Unity engine: the immediate-mode GUI draws nothing. TextField takes
// the text that the host types into the field last tapped; Button reports a tap inside its rect.
// GUI rects have their origin at the top left of the screen.
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public class GUIStyle { }

	public class GUISkin : ScriptableObject
	{
		public GUIStyle label { get; set; } = new GUIStyle();
		public GUIStyle textField { get; set; } = new GUIStyle();
		public GUIStyle button { get; set; } = new GUIStyle();
	}

	public class GUI
	{
		// The field that the last tap focused: its place among the TextFields of a GUI pass.
		static int s_FocusedIndex = -1;
		static readonly StringBuilder s_Typed = new StringBuilder();

		// This frame's GUI pass.
		static int s_TextFieldIndex;
		static bool s_HasTap;
		static bool s_TapBegan;
		static Vector2 s_TapPoint;
		static bool s_TapTakenByField;
		static readonly List<string> s_Fields = new List<string>();

		// The text fields of the last GUI pass with their text and rect in screen points (origin
		// bottom left), for the host's screen command.
		public static readonly List<string> shownFields = new List<string>();

		// Text into the focused field (a '\b' takes back one character); with no field focused,
		// nothing is typed.
		public static void TypeText(string aText)
		{
			if (aText != null && s_FocusedIndex >= 0) s_Typed.Append(aText);
		}

		internal static void BeginFrame()
		{
			s_TextFieldIndex = 0;
			s_TapTakenByField = false;
			s_Fields.Clear();
			Touch t;
			s_HasTap = Input.TryGetTouch(out t);
			s_TapBegan = s_HasTap && t.phase == TouchPhase.Began;
			s_TapPoint = s_HasTap ? new Vector2(t.position.x, Screen.height - t.position.y) : Vector2.zero;
		}

		internal static void EndFrame()
		{
			// A tap outside every text field takes the focus away, and the text still waiting for it.
			if (s_TapBegan && !s_TapTakenByField) { s_FocusedIndex = -1; s_Typed.Clear(); }
			shownFields.Clear();
			shownFields.AddRange(s_Fields);
		}

		internal static void Reset()
		{
			s_FocusedIndex = -1;
			s_Typed.Clear();
			s_HasTap = s_TapBegan = false;
		}

		// The text, with what was typed since the last pass when this is the focused field.
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			int index = s_TextFieldIndex++;
			text = text ?? "";
			if (s_TapBegan && !s_TapTakenByField && position.Contains(s_TapPoint))
			{
				s_FocusedIndex = index;
				s_TapTakenByField = true;
			}
			s_Fields.Add("field \"" + text + "\" x=" + position.x + " y=" + (Screen.height - position.yMax) + " w=" + position.width + " h=" + position.height);
			if (index != s_FocusedIndex || s_Typed.Length == 0) return text;
			StringBuilder sb = new StringBuilder(text);
			foreach (char c in s_Typed.ToString())
			{
				if (c == '\b') { if (sb.Length > 0) sb.Length--; }
				else if (c != '\r' && c != '\n') sb.Append(c);
			}
			s_Typed.Clear();
			if (maxLength >= 0 && sb.Length > maxLength) sb.Length = maxLength;
			return sb.ToString();
		}

		// True in the frame a tap ends inside the rect.
		public static bool Button(Rect position, string text)
		{
			return s_HasTap && !s_TapBegan && position.Contains(s_TapPoint);
		}

		public static void Label(Rect position, string text, GUIStyle style) { }
	}
}
