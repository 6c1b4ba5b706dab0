// Part of a plain stand-in of the Unity 4 engine API, written from the calls that the scripts in
// src/ make, not from the engine's sources: the engine's services (time, screen, input, GUI,
// physics queries, scene loading, preferences, logging, resources). Members marked "host" are not
// Unity's: the example and the tests use them to play the user, the clock and the scene loader.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { None, Escape, LeftArrow, RightArrow, UpArrow, DownArrow, Space, Return }
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum ScreenOrientation { Unknown, Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation, Landscape = LandscapeLeft }

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; } = 0.02f;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 480;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public class Gyroscope
	{
		public bool enabled;
		/// <summary>Settable by the host.</summary>
		public Quaternion attitude = Quaternion.identity;
		public Vector3 gravity = new Vector3(0f, -1f, 0f);
	}

	public static class Input
	{
		private static readonly bool[] Buttons = new bool[3], ButtonsBefore = new bool[3];
		private static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
		public static bool mousePresent { get; set; } = true;
		public static Vector3 mousePosition { get; set; }
		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Vector3 acceleration { get; set; }
		public static Gyroscope gyro { get; } = new Gyroscope();
		public static bool GetMouseButton(int button) { return Buttons[button]; }
		public static bool GetMouseButtonDown(int button) { return Buttons[button] && !ButtonsBefore[button]; }
		public static bool GetMouseButtonUp(int button) { return !Buttons[button] && ButtonsBefore[button]; }
		public static bool GetKey(KeyCode key) { return KeysDown.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return KeysDown.Contains(key); }
		/// <summary>Host: holds or releases a mouse button.</summary>
		public static void SetMouseButton(int button, bool down) { Buttons[button] = down; }
		/// <summary>Host: the key is down for the next frame.</summary>
		public static void PressKey(KeyCode key) { KeysDown.Add(key); }
		internal static void EndFrame()
		{
			Array.Copy(Buttons, ButtonsBefore, Buttons.Length);
			KeysDown.Clear();
		}
		internal static void Clear()
		{
			Array.Clear(Buttons, 0, 3);
			Array.Clear(ButtonsBefore, 0, 3);
			KeysDown.Clear();
			touches = new Touch[0];
			acceleration = Vector3.zero;
			gyro.attitude = Quaternion.identity;
		}
	}

	public class GUIStyle { public bool wordWrap; }
	public class GUISkin { public GUIStyle button = new GUIStyle(); }
	public static class GUI
	{
		public static GUISkin skin { get; } = new GUISkin();
		internal static string Pressed;
		internal static List<string> Drawn = new List<string>();
		/// <summary>True once for the label that the host pressed.</summary>
		public static bool Button(Rect position, string text)
		{
			Drawn.Add(text);
			if (Pressed == null || Pressed != text) return false;
			Pressed = null;
			return true;
		}
	}

	public struct RaycastHit
	{
		public Collider collider;
		public Vector3 point;
		public float distance;
	}
	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
	}
	public class Collision
	{
		public Collider collider;
		public ContactPoint[] contacts;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
		/// <summary>Every enabled collider box on an active object that the ray enters, nearest first.</summary>
		public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = Mathf.Infinity)
		{
			List<RaycastHit> Hits = new List<RaycastHit>();
			foreach (Collider Item in Host.LiveColliders())
			{
				Bounds Box = Item.bounds;
				float Near = 0f, Far = maxDistance;
				bool Missed = false;
				for (int Axis = 0; Axis < 3 && !Missed; Axis++)
				{
					float From = ray.origin[Axis], Step = ray.direction[Axis], Low = Box.min[Axis], High = Box.max[Axis];
					if (Step == 0f) { Missed = From < Low || From > High; continue; }
					float A = (Low - From) / Step, B = (High - From) / Step;
					Near = Mathf.Max(Near, Mathf.Min(A, B));
					Far = Mathf.Min(Far, Mathf.Max(A, B));
					Missed = Near > Far;
				}
				if (!Missed && Near > 0f) Hits.Add(new RaycastHit { collider = Item, point = ray.GetPoint(Near), distance = Near });
			}
			return Hits.OrderBy(h => h.distance).ToArray();
		}
	}

	public static class Application
	{
		/// <summary>Settable by the host for the first scene.</summary>
		public static string loadedLevelName { get; set; } = "";
		/// <summary>The scene is cleared and the host's loader called at the end of the frame.</summary>
		public static void LoadLevel(string name) { Host.PendingLevel = name; }
	}

	/// <summary>Kept in memory for the life of the process.</summary>
	public static class PlayerPrefs
	{
		private static readonly Dictionary<string, string> Values = new Dictionary<string, string>();
		public static string GetString(string key, string defaultValue = "") { string Value; return Values.TryGetValue(key, out Value) ? Value : defaultValue; }
		public static void SetString(string key, string value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
	}

	/// <summary>No assets ship with the project, so nothing loads.</summary>
	public static class Resources
	{
		public static Object Load(string path) { return null; }
	}
}
