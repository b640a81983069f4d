// A plain stand-in for the Unity engine: Input (touches, keys and tilt that the host queues or sets).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		// Each queued gesture is the touch of one frame after another (fingerId 0).
		static readonly Queue<Touch[]> s_Gestures = new Queue<Touch[]>();
		static readonly Queue<KeyCode> s_Keys = new Queue<KeyCode>();
		static Touch[] s_Gesture;
		static int s_GestureFrame;
		// Each queued drag is a touch held alongside the gestures (fingerId 1), one drag at a time.
		static readonly Queue<Touch[]> s_Drags = new Queue<Touch[]>();
		static Touch[] s_Drag;
		static int s_DragFrame;
		static Touch[] s_Touches = new Touch[0];
		static KeyCode s_Key = KeyCode.None;

		// The phone's tilt: lying flat, face up, until the host sets it.
		public static Vector3 acceleration { get; set; } = new Vector3(0, 0, -1);

		static Touch MakeTouch(Vector2 aPosition, Vector2 aDelta, TouchPhase aPhase, int aFingerId = 0)
		{
			Touch t = new Touch();
			t.fingerId = aFingerId;
			t.position = aPosition;
			t.deltaPosition = aDelta;
			t.phase = aPhase;
			return t;
		}

		// A tap at a screen point (origin bottom left): Began on the next frame, Ended the frame after.
		public static void QueueTap(Vector2 aScreenPoint)
		{
			s_Gestures.Enqueue(new Touch[] {
				MakeTouch(aScreenPoint, Vector2.zero, TouchPhase.Began),
				MakeTouch(aScreenPoint, Vector2.zero, TouchPhase.Ended) });
		}

		// A swipe from one screen point to another: Began, aMoveFrames frames of Moved, then Ended.
		public static void QueueSwipe(Vector2 aFrom, Vector2 aTo, int aMoveFrames)
		{
			aMoveFrames = Math.Max(1, aMoveFrames);
			List<Touch> frames = new List<Touch>();
			frames.Add(MakeTouch(aFrom, Vector2.zero, TouchPhase.Began));
			Vector2 previous = aFrom;
			for (int i = 1; i <= aMoveFrames; i++)
			{
				Vector2 p = Vector2.Lerp(aFrom, aTo, (float)i / aMoveFrames);
				frames.Add(MakeTouch(p, p - previous, TouchPhase.Moved));
				previous = p;
			}
			frames.Add(MakeTouch(aTo, Vector2.zero, TouchPhase.Ended));
			s_Gestures.Enqueue(frames.ToArray());
		}

		// A drag, held while the gestures run (a second finger, fingerId 1): Began at one screen point,
		// Moved to the other on the next frame, Stationary there until it has been down aFrames frames
		// (at least 2), then Ended the frame after. A drag queued while one is down begins after it.
		public static void QueueDrag(Vector2 aFrom, Vector2 aTo, int aFrames)
		{
			aFrames = Math.Max(2, aFrames);
			Touch[] frames = new Touch[aFrames + 1];
			frames[0] = MakeTouch(aFrom, Vector2.zero, TouchPhase.Began, 1);
			frames[1] = MakeTouch(aTo, aTo - aFrom, TouchPhase.Moved, 1);
			for (int i = 2; i < aFrames; i++) frames[i] = MakeTouch(aTo, Vector2.zero, TouchPhase.Stationary, 1);
			frames[aFrames] = MakeTouch(aTo, Vector2.zero, TouchPhase.Ended, 1);
			s_Drags.Enqueue(frames);
		}

		// A key held for one frame: GetKey and GetKeyDown are true that frame. It is held on the next
		// frame that runs a fixed step, so that the fixed steps that read keys see it.
		public static void QueueKey(KeyCode aKey) { s_Keys.Enqueue(aKey); }

		// One gesture at a time, and one drag beside it; the next begins the frame after the last one ended.
		internal static void BeginFrame()
		{
			Step(s_Gestures, ref s_Gesture, ref s_GestureFrame);
			Step(s_Drags, ref s_Drag, ref s_DragFrame);
			List<Touch> touches = new List<Touch>();
			if (s_Gesture != null) touches.Add(s_Gesture[s_GestureFrame]);
			if (s_Drag != null) touches.Add(s_Drag[s_DragFrame]);
			s_Touches = touches.ToArray();
			s_Key = s_Keys.Count > 0 && Time.fixedStepDue ? s_Keys.Dequeue() : KeyCode.None;
		}

		// The next frame of the running gesture, or the first of the next queued one.
		static void Step(Queue<Touch[]> aQueue, ref Touch[] aGesture, ref int aFrame)
		{
			if (aGesture != null && aFrame + 1 < aGesture.Length) aFrame++;
			else aGesture = null;
			if (aGesture == null && aQueue.Count > 0)
			{
				aGesture = aQueue.Dequeue();
				aFrame = 0;
			}
		}

		internal static void Reset()
		{
			s_Gestures.Clear();
			s_Gesture = null;
			s_Drags.Clear();
			s_Drag = null;
			acceleration = new Vector3(0, 0, -1);
			s_Keys.Clear();
			s_Touches = new Touch[0];
			s_Key = KeyCode.None;
		}

		// The touch of this frame, if any (for the GUI).
		internal static bool TryGetTouch(out Touch aTouch)
		{
			aTouch = s_Touches.Length > 0 ? s_Touches[0] : new Touch();
			return s_Touches.Length > 0;
		}

		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }

		public static bool GetKey(KeyCode key) { return key != KeyCode.None && s_Key == key; }
		public static bool GetKeyDown(KeyCode key) { return key != KeyCode.None && s_Key == key; }

		// A key, or a touch that begins (a phone's touches stand for the mouse button).
		public static bool anyKeyDown
		{
			get { return s_Key != KeyCode.None || (s_Touches.Length > 0 && s_Touches[0].phase == TouchPhase.Began); }
		}
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
		Exclaim = 33, DoubleQuote = 34, Hash = 35, Dollar = 36, Ampersand = 38, Quote = 39,
		LeftParen = 40, RightParen = 41, Asterisk = 42, Plus = 43, Comma = 44, Minus = 45, Period = 46, Slash = 47,
		Alpha0 = 48, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51, Alpha4 = 52, Alpha5 = 53, Alpha6 = 54, Alpha7 = 55, Alpha8 = 56, Alpha9 = 57,
		Colon = 58, Semicolon = 59, Less = 60, Equals = 61, Greater = 62, Question = 63, At = 64,
		LeftBracket = 91, Backslash = 92, RightBracket = 93, Caret = 94, Underscore = 95, BackQuote = 96,
		A = 97, B = 98, C = 99, D = 100, E = 101, F = 102, G = 103, H = 104, I = 105, J = 106, K = 107, L = 108, M = 109,
		N = 110, O = 111, P = 112, Q = 113, R = 114, S = 115, T = 116, U = 117, V = 118, W = 119, X = 120, Y = 121, Z = 122,
		Delete = 127,
		Keypad0 = 256, Keypad1 = 257, Keypad2 = 258, Keypad3 = 259, Keypad4 = 260, Keypad5 = 261, Keypad6 = 262, Keypad7 = 263,
		Keypad8 = 264, Keypad9 = 265, KeypadPeriod = 266, KeypadDivide = 267, KeypadMultiply = 268, KeypadMinus = 269,
		KeypadPlus = 270, KeypadEnter = 271, KeypadEquals = 272,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276, Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
		F1 = 282, F2 = 283, F3 = 284, F4 = 285, F5 = 286, F6 = 287, F7 = 288, F8 = 289, F9 = 290, F10 = 291, F11 = 292, F12 = 293,
		Numlock = 300, CapsLock = 301, ScrollLock = 302, RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306,
		RightAlt = 307, LeftAlt = 308, Menu = 319,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325, Mouse3 = 326, Mouse4 = 327, Mouse5 = 328, Mouse6 = 329,
	}
}
