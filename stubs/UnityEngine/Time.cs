// Stand-in for Unity's Time, Debug and Input: fixed-step frame time, log to stdout, input set by a host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double s_Time, s_Real;
		internal static float s_Delta, s_Unscaled;
		internal static int s_Frame;

		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get { return s_Delta; } }
		public static float smoothDeltaTime { get { return s_Delta; } }
		public static float unscaledDeltaTime { get { return s_Unscaled; } }
		public static float realtimeSinceStartup { get { return (float)s_Real; } }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get { return s_Frame; } }

		internal static void Advance(float step)
		{
			s_Frame++;
			s_Unscaled = step;
			s_Delta = step * timeScale;
			s_Real += step;
			s_Time += s_Delta;
		}

		internal static void Reset()
		{
			s_Time = s_Real = 0; s_Delta = s_Unscaled = 0; s_Frame = 0; timeScale = 1f;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void Log(object message, Object context) { Console.WriteLine(message); }
		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
	}

	public enum KeyCode { None = 0, Backspace = 8, Return = 13, Escape = 27, Space = 32, X = 120 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
	}

	/// <summary>Input that a host or test sets for the next frame; "down" and "up" last one frame.</summary>
	public static class Input
	{
		static readonly HashSet<KeyCode> s_KeysDown = new HashSet<KeyCode>();
		static readonly bool[] s_Mouse = new bool[3], s_MouseDown = new bool[3], s_MouseUp = new bool[3];
		static Touch[] s_Touches = new Touch[0];

		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get { return (Touch[])s_Touches.Clone(); } }
		public static int touchCount { get { return s_Touches.Length; } }
		public static bool GetKeyDown(KeyCode key) { return s_KeysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return s_Mouse[button]; }
		public static bool GetMouseButtonDown(int button) { return s_MouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return s_MouseUp[button]; }

		// Host side.
		public static void PressKey(KeyCode key) { s_KeysDown.Add(key); }
		public static void SetMouseButton(int button, bool pressed)
		{
			if (pressed && !s_Mouse[button]) s_MouseDown[button] = true;
			if (!pressed && s_Mouse[button]) s_MouseUp[button] = true;
			s_Mouse[button] = pressed;
		}
		public static void SetTouches(params Touch[] touches) { s_Touches = touches ?? new Touch[0]; }

		internal static void EndFrame()
		{
			s_KeysDown.Clear();
			Array.Clear(s_MouseDown, 0, 3);
			Array.Clear(s_MouseUp, 0, 3);
		}
		internal static void Reset()
		{
			EndFrame();
			Array.Clear(s_Mouse, 0, 3);
			s_Touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}
}
