// Stand-in for Unity's static services (UnityEngine): Time, Input, Screen, Application, Debug,
// PlayerPrefs, SystemInfo, Social and Resources. Input is fed by the host through Engine's caller.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		static float s_deltaTime, s_unscaledDeltaTime;
		public static float timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		internal static bool inFixedStep;
		public static float time { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float deltaTime { get { return inFixedStep ? fixedDeltaTime : s_deltaTime; } }
		public static float unscaledDeltaTime { get { return s_unscaledDeltaTime; } }

		internal static void BeginFrame(float dt)
		{
			s_unscaledDeltaTime = dt;
			s_deltaTime = dt * timeScale;
			time += s_deltaTime;
			unscaledTime += dt;
		}

		internal static void Reset()
		{
			timeScale = 1f;
			time = unscaledTime = s_deltaTime = s_unscaledDeltaTime = 0f;
		}
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public TouchPhase phase;
	}

	public enum KeyCode { None = 0, Escape = 27 }

	public static class Input
	{
		static readonly List<Touch> s_touches = new List<Touch>();
		static readonly HashSet<KeyCode> s_keysDown = new HashSet<KeyCode>();

		public static int touchCount { get { return s_touches.Count; } }
		public static Touch[] touches { get { return s_touches.ToArray(); } }
		public static Touch GetTouch(int index) { return s_touches[index]; }
		public static Vector3 mousePosition { get; private set; }
		public static bool GetKeyDown(KeyCode key) { return s_keysDown.Contains(key); }

		// Host: a touch or key press seen by the scripts during the next frame.
		public static void AddTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			s_touches.Add(new Touch { fingerId = fingerId, position = position, phase = phase });
			mousePosition = position;
		}
		public static void PressKey(KeyCode key) { s_keysDown.Add(key); }

		internal static void EndFrame()
		{
			s_touches.Clear();
			s_keysDown.Clear();
		}
	}

	public static class Screen
	{
		/// <summary>
		/// These are fixed, settable values here, whereas Unity reports the actual window size.
		/// </summary>
		public static int width = 960;
		public static int height = 640;
	}

	public enum DeviceType { Unknown, Handheld, Console, Desktop }

	public static class SystemInfo
	{
		/// <summary>
		/// The value is always Handheld here, unlike Unity, which reports the real device.
		/// </summary>
		public static DeviceType deviceType { get { return DeviceType.Handheld; } }
	}

	public static class Application
	{
		public static int targetFrameRate = -1;
		/// <summary>
		/// This only writes a log line; Unity opens the address.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL " + url); }
		public static void Quit() { Engine.quitRequested = true; }
	}

	public static class Debug
	{
		// Where the log goes; the host prints it.
		public static Action<string> output = Console.WriteLine;
		public static void Log(object message) { output(message == null ? "Null" : message.ToString()); }
		public static void LogError(object message) { Log("Error: " + message); }
	}

	// No sign-in service runs here: every report is answered with failure.
	public static class Social
	{
		public static void ReportScore(long score, string board, Action<bool> callback) { callback(false); }
		public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { callback(false); }
	}

	// The stand-in ships no resources: every load finds nothing.
	public static class Resources
	{
		public static Object Load(string path) { return null; }
	}

	// Kept as key=value lines in the file named by UNITY_PLAYERPREFS (default playerprefs.prefs).
	public static class PlayerPrefs
	{
		static Dictionary<string, int> s_values = new Dictionary<string, int>();
		static string s_path;

		static Dictionary<string, int> Values
		{
			get
			{
				string path = Environment.GetEnvironmentVariable("UNITY_PLAYERPREFS") ?? "playerprefs.prefs";
				if (path != s_path)
				{
					s_path = path;
					s_values = new Dictionary<string, int>();
					if (File.Exists(path))
					{
						foreach (string line in File.ReadAllLines(path))
						{
							int eq = line.LastIndexOf('=');
							if (eq > 0) s_values[line.Substring(0, eq)] = int.Parse(line.Substring(eq + 1));
						}
					}
				}
				return s_values;
			}
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue)
		{
			int v;
			return Values.TryGetValue(key, out v) ? v : defaultValue;
		}
		public static void SetInt(string key, int value) { Values[key] = value; }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, int> pair in Values) lines.Add(pair.Key + "=" + pair.Value);
			File.WriteAllLines(s_path, lines);
		}
	}
}
