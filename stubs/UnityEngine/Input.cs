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
		Escape = 27
	}

	public struct Touch
	{
		public Vector2 position { get; set; }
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

		// Sets the single touch that the next frame's Updates see. After a frame that saw it, Began and Moved
		// become Stationary, Ended and Canceled remove it (unless it is set again).
		public static void SetTouch(Vector2 screenPos, TouchPhase phase)
		{
			Touch t = new Touch();
			t.position = screenPos;
			t.phase = phase;
			s_Pending = t;
			s_HasPending = true;
		}

		public static void ClearTouches()
		{
			s_HasTouch = false;
			s_HasPending = false;
		}

		// GetKeyDown(key) is true during exactly the next frame.
		public static void PressKey(KeyCode key)
		{
			s_PendingKeys.Add(key);
		}

		public static int touchCount
		{
			get { return s_HasTouch ? 1 : 0; }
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

		internal static void BeginFrame()
		{
			if (s_HasPending)
			{
				s_Touch = s_Pending;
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
