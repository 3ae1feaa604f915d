// Stand-in for the Unity engine (headless): Input, Touch, TouchPhase, KeyCode; the touch screen and keys are fed by the host or a test.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled
	}

	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Alpha0 = 48,
		Alpha1 = 49,
		Alpha2 = 50,
		Alpha3 = 51,
		A = 97,
		D = 100,
		S = 115,
		W = 119,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		Menu = 319,
		Mouse0 = 323
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public static class Input
	{
		static bool s_HasTouch;
		static Touch s_Touch;
		static bool s_HasPending;
		static Touch s_Pending;
		static readonly HashSet<KeyCode> s_PendingKeys = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_DownKeys = new HashSet<KeyCode>();

		public static bool multiTouchEnabled = false;

		// Sets the single touch (fingerId 0) that the next frame's Updates see. After a frame that saw it, Began and Moved
		// become Stationary, Ended and Canceled remove it (unless it is set again).
		public static void SetTouch(Vector2 screenPos, TouchPhase phase)
		{
			Touch t = new Touch();
			t.fingerId = 0;
			t.position = screenPos;
			t.phase = phase;
			t.tapCount = 1;
			s_Pending = t;
			s_HasPending = true;
		}

		public static void ClearTouches()
		{
			s_HasTouch = false;
			s_HasPending = false;
		}

		// GetKeyDown(key) and GetKey(key) are true during exactly the next frame.
		public static void PressKey(KeyCode key)
		{
			s_PendingKeys.Add(key);
		}

		public static int touchCount
		{
			get { return s_HasTouch ? 1 : 0; }
		}

		public static bool touchSupported
		{
			get { return true; }
		}

		public static Touch GetTouch(int index)
		{
			if (index != 0 || !s_HasTouch)
			{
				throw new UnityException("Index out of bounds.");
			}
			return s_Touch;
		}

		public static bool GetKeyDown(KeyCode key)
		{
			return s_DownKeys.Contains(key);
		}

		public static bool GetKey(KeyCode key)
		{
			return s_DownKeys.Contains(key);
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}

		internal static void BeginFrame()
		{
			if (s_HasPending)
			{
				Touch t = s_Pending;
				t.deltaPosition = s_HasTouch && t.phase != TouchPhase.Began ? t.position - s_Touch.position : Vector2.zero;
				t.deltaTime = Time.deltaTime;
				s_Touch = t;
				s_HasTouch = true;
				s_HasPending = false;
			}
			s_DownKeys.Clear();
			s_DownKeys.UnionWith(s_PendingKeys);
			s_PendingKeys.Clear();
		}

		internal static void EndFrame()
		{
			if (s_HasTouch)
			{
				if (s_Touch.phase == TouchPhase.Ended || s_Touch.phase == TouchPhase.Canceled)
				{
					s_HasTouch = false;
				}
				else if (s_Touch.phase == TouchPhase.Began || s_Touch.phase == TouchPhase.Moved)
				{
					Touch t = s_Touch;
					t.phase = TouchPhase.Stationary;
					t.deltaPosition = Vector2.zero;
					s_Touch = t;
				}
			}
			s_DownKeys.Clear();
		}

		internal static void ClearAll()
		{
			ClearTouches();
			s_PendingKeys.Clear();
			s_DownKeys.Clear();
		}
	}
}
