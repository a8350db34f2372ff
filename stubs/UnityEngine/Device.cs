// Stand-in for the Unity engine (UnityEngine): the device side: Time, Application, Screen, Input (fed from the input
// file by Host), PlayerPrefs (kept in the --prefs file), Resources, Debug and their enums.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		internal const float FRAME = 1f / 60f;
		internal static double now;	// scaled seconds since the start (WaitForSeconds, Destroy(obj, t))
		static float m_DeltaTime;

		public static float deltaTime { get { return m_DeltaTime; } }
		public static float timeScale { get; set; } = 1f;

		internal static void Advance()
		{
			m_DeltaTime = FRAME * timeScale;
			now += m_DeltaTime;
		}
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4,
		WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		internal static int levelToLoad = -1;
		internal static bool quitting;

		public static RuntimePlatform platform { get { return Host.options.platform; } }
		public static NetworkReachability internetReachability
		{
			get { return Host.options.offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork; }
		}
		// Kept; the stand-in steps a fixed 1/60 s anyway.
		public static int targetFrameRate { get; set; } = -1;

		// At the end of the frame.
		public static void LoadLevel(int index) { levelToLoad = index; }
		public static void Quit() { quitting = true; }
	}

	public static class Screen
	{
		public static int width { get { return Host.options.screenWidth; } }
		public static int height { get { return Host.options.screenHeight; } }
		public static float dpi { get { return Host.options.dpi; } }
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	public enum KeyCode { None = 0, Space = 32, Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		internal int m_FingerId;
		internal Vector2 m_Position;
		internal TouchPhase m_Phase;

		public int fingerId { get { return m_FingerId; } }
		public Vector2 position { get { return m_Position; } }
		public TouchPhase phase { get { return m_Phase; } }
	}

	public static class Input
	{
		static readonly List<Touch> fingers = new List<Touch>();
		static readonly HashSet<int> changed = new HashSet<int>();	// fingers with an event this frame
		static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static Touch[] m_Touches = new Touch[0];
		static Vector3 m_MousePosition;
		static bool mouseHeld, mouseDown, mouseUp, mouseChanged;

		public static Touch[] touches { get { return m_Touches; } }
		public static Vector3 mousePosition { get { return m_MousePosition; } }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }

		// A new frame: lifted fingers are gone, the others stay put (Stationary) until an event moves them.
		internal static void BeginFrame()
		{
			fingers.RemoveAll(t => t.m_Phase == TouchPhase.Ended || t.m_Phase == TouchPhase.Canceled);
			for(int i = 0; i < fingers.Count; i++)
			{
				Touch t = fingers[i];
				t.m_Phase = TouchPhase.Stationary;
				fingers[i] = t;
			}
			changed.Clear();
			keysDown.Clear();
			mouseDown = mouseUp = mouseChanged = false;
		}

		internal static void EndEvents() { m_Touches = fingers.ToArray(); }

		// False if that finger (or the mouse) already had its event this frame: the event waits for the next frame.
		internal static bool Free(int fingerId) { return !changed.Contains(fingerId); }
		internal static bool MouseFree() { return !mouseChanged; }

		internal static int FreeFingerId()
		{
			int id = 0;
			while(fingers.Exists(t => t.m_FingerId == id))
				id++;
			return id;
		}

		internal static void SetTouch(int fingerId, TouchPhase phase, Vector2 position)
		{
			Touch touch = new Touch();
			touch.m_FingerId = fingerId;
			touch.m_Phase = phase;
			touch.m_Position = position;
			int i = fingers.FindIndex(t => t.m_FingerId == fingerId);
			if(i >= 0)
				fingers[i] = touch;
			else
				fingers.Add(touch);
			changed.Add(fingerId);
		}

		// kind: down, move or up.
		internal static void SetMouse(string kind, Vector3 position)
		{
			m_MousePosition = position;
			mouseChanged = true;
			if(kind == "down")
			{
				mouseHeld = true;
				mouseDown = true;
			}
			else if(kind == "up")
			{
				mouseHeld = false;
				mouseUp = true;
			}
		}

		internal static void PressKey(KeyCode key) { keysDown.Add(key); }
	}

	// Kept as `key=value` lines in the --prefs file: read at the start, written by Save and at quit.
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> values = new Dictionary<string, int>();
		static string path;

		public static int GetInt(string key, int defaultValue)
		{
			int value;
			return values.TryGetValue(key, out value) ? value : defaultValue;
		}

		public static void SetInt(string key, int value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach(KeyValuePair<string, int> e in values)
				lines.Add(e.Key + "=" + e.Value.ToString(CultureInfo.InvariantCulture));
			File.WriteAllLines(path, lines);
		}

		internal static void Load(string file)
		{
			path = file;
			values.Clear();
			if(!File.Exists(file))
				return;
			foreach(string line in File.ReadAllLines(file))
			{
				int eq = line.LastIndexOf('=');
				int value;
				if(eq > 0 && int.TryParse(line.Substring(eq + 1), NumberStyles.Integer, CultureInfo.InvariantCulture, out value))
					values[line.Substring(0, eq)] = value;
			}
		}
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

		internal static void Register(string path, Object asset) { assets[path] = asset; }

		// A registered asset, else Resources/<path>.png (Texture2D) or .wav (AudioClip) beside the program, named by
		// the path's last part; null if there is none. Loaded once, then the same object.
		public static Object Load(string path)
		{
			Object asset;
			if(assets.TryGetValue(path, out asset))
				return asset;
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", path);
			if(File.Exists(file + ".png"))
			{
				byte[] png = File.ReadAllBytes(file + ".png");
				asset = new Texture2D(BigEndian(png, 16), BigEndian(png, 20));	// IHDR width, height
			}
			else if(File.Exists(file + ".wav"))
				asset = new AudioClip();
			else
				return null;
			asset.name = Path.GetFileName(path);
			assets[path] = asset;
			return asset;
		}

		static int BigEndian(byte[] b, int at) { return b[at] << 24 | b[at + 1] << 16 | b[at + 2] << 8 | b[at + 3]; }

		// The placeholder assets stay loaded for the whole run: there is nothing to free.
		public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }
	}

	public static class Debug
	{
		public static void Log(object message) { Host.Print(message == null ? "Null" : message.ToString()); }
	}
}
