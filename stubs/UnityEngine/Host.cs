// Stand-in for the Unity engine (UnityEngine): the host: options of the stand-in device, scenes and prefabs built in
// code, the input file, and the frame loop (fixed 1/60 s scaled by Time.timeScale, as fast as it can run).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
	public class HostOptions
	{
		public RuntimePlatform platform = RuntimePlatform.Android;
		public int screenWidth = 1280, screenHeight = 720;
		public float dpi = 0;
		public bool offline;
		public int seed = -1;	// -1: not seeded
		public string prefsPath = "playerprefs.txt";
		public float seconds = -1;	// -1: no limit
		public string inputFile;	// null: no input
	}

	public static class Host
	{
		internal static HostOptions options = new HostOptions();
		static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
		static List<Action> later = new List<Action>();
		static readonly List<InputEvent> events = new List<InputEvent>();
		static readonly List<Swipe> swipes = new List<Swipe>();
		static bool paused, quit;
		static double runTime;	// unscaled seconds since the start

		// An `alert X` input line calls AlertPressed(X) if set.
		public static Action<string> AlertPressed;

		public static void RegisterScene(int index, Action build) { scenes[index] = build; }

		// An asset root: not in any scene, gets no messages, not found, not rendered, no physics.
		public static GameObject NewPrefab(string name)
		{
			GameObject prefab = new GameObject(name);
			prefab.isPrefabRoot = true;
			return prefab;
		}

		public static void RegisterResource(string path, Object asset) { Resources.Register(path, asset); }

		// Runs a at the start of the next frame.
		public static void Later(Action a) { later.Add(a); }

		public static void Print(string line) { Console.Out.WriteLine(line); Console.Out.Flush(); }

		// Loads scene 0 and runs frames until Application.Quit, a `quit` line or --seconds; then OnApplicationQuit and
		// the prefs file.
		public static int Run(HostOptions hostOptions)
		{
			options = hostOptions;
			if(options.seed != -1)
				Random.Seed(options.seed);
			PlayerPrefs.Load(options.prefsPath);
			if(options.inputFile != null)
				ReadInput(options.inputFile);
			Runtime.LoadScene(scenes[0]);
			for(int frame = 0; ; frame++)
			{
				runTime = frame * (double)Time.FRAME;
				if(options.seconds >= 0 && runTime >= options.seconds - 1e-9)
					break;
				Runtime.frame = frame;
				Input.BeginFrame();
				HandleInput();
				Input.EndEvents();
				if(quit)
					break;
				if(paused)
					continue;
				Time.Advance();
				List<Action> actions = later;
				later = new List<Action>();
				foreach(Action a in actions)
					a();
				Runtime.StartAndUpdate();
				Runtime.RunCoroutines();
				Runtime.DestroyDue();	// as Unity, what Update destroyed is gone before the next physics step
				Physics.Step(Time.deltaTime);
				Runtime.DestroyDue();	// and what a trigger destroyed, before the frame is drawn
				Camera.UpdateVisibility();
				if(Application.levelToLoad >= 0)
				{
					int level = Application.levelToLoad;
					Application.levelToLoad = -1;
					Runtime.LoadScene(scenes[level]);
				}
				if(Application.quitting)
					break;
			}
			Runtime.Broadcast("OnApplicationQuit", null);
			PlayerPrefs.Save();
			return 0;
		}

		class InputEvent
		{
			public double time;
			public string kind;
			public string[] args;
			public string rest;	// the text after the kind (alert button)
			public int line;
		}

		class Swipe
		{
			public int fingerId = -1;	// -1: the mouse
			public Vector2 from, to;
			public double start, duration;
			public bool began, moving = true;
		}

		// `time kind args...`, one event a line, `#` starts a comment.
		static void ReadInput(string file)
		{
			string[] lines = File.ReadAllLines(file);
			for(int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				int hash = line.IndexOf('#');
				if(hash >= 0)
					line = line.Substring(0, hash);
				line = line.Trim();
				if(line.Length == 0)
					continue;
				string[] parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
				InputEvent e = new InputEvent();
				e.line = i + 1;
				if(parts.Length < 2 || !double.TryParse(parts[0], NumberStyles.Float, CultureInfo.InvariantCulture, out e.time))
					throw new FormatException(file + ":" + e.line + ": expected `time kind ...`: " + lines[i]);
				e.kind = parts[1];
				e.args = new string[parts.Length - 2];
				Array.Copy(parts, 2, e.args, 0, e.args.Length);
				e.rest = string.Join(" ", e.args);
				events.Add(e);
			}
			// Stable: events at the same time keep their order.
			InputEvent[] sorted = events.ToArray();
			events.Clear();
			events.AddRange(System.Linq.Enumerable.OrderBy(sorted, e => e.time));
		}

		static bool Touching { get { return options.platform == RuntimePlatform.Android || options.platform == RuntimePlatform.IPhonePlayer; } }

		// The events due this frame; one event per finger (and mouse) a frame, the rest wait for the next frames.
		static void HandleInput()
		{
			foreach(Swipe s in swipes.ToArray())
				StepSwipe(s);
			while(events.Count > 0 && events[0].time <= runTime + 1e-9 && !quit)
			{
				InputEvent e = events[0];
				if(!Apply(e))
					break;
				events.RemoveAt(0);
			}
		}

		static bool Apply(InputEvent e)
		{
			switch(e.kind)
			{
				case "touch":
					int id = Int(e, 0);
					if(!Input.Free(id))
						return false;
					Input.SetTouch(id, (TouchPhase)Enum.Parse(typeof(TouchPhase), e.args[1], true), new Vector2(Float(e, 2), Float(e, 3)));
					return true;
				case "mouse":
					if(!Input.MouseFree())
						return false;
					Input.SetMouse(e.args[0], new Vector3(Float(e, 1), Float(e, 2), 0f));
					return true;
				case "swipe":
					Swipe s = new Swipe();
					s.from = new Vector2(Float(e, 0), Float(e, 1));
					s.to = new Vector2(Float(e, 2), Float(e, 3));
					s.duration = Float(e, 4);
					if(Touching)
						s.fingerId = Input.FreeFingerId();
					if(s.fingerId >= 0 ? !Input.Free(s.fingerId) : !Input.MouseFree())
						return false;
					s.start = runTime;
					swipes.Add(s);
					StepSwipe(s);
					return true;
				case "key":
					Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), e.args[0]));
					return true;
				case "alert":
					if(AlertPressed != null)
						AlertPressed(e.rest);
					return true;
				case "pause":
				case "resume":
					paused = e.kind == "pause";
					Runtime.Broadcast("OnApplicationPause", paused);
					return true;
				case "screen":
					Camera.DescribeScreen(Print);
					PrintMusic();
					return true;
				case "quit":
					quit = true;
					return true;
			}
			throw new FormatException(options.inputFile + ":" + e.line + ": unknown event `" + e.kind + "`");
		}

		// Began (or mouse down) at the start, one moved step a frame up to the end point, then ended (or up).
		static void StepSwipe(Swipe s)
		{
			string kind;
			Vector2 at;
			if(!s.began)
			{
				s.began = true;
				kind = "down";
				at = s.from;
			}
			else if(s.moving)
			{
				float f = s.duration > 0 ? (float)Math.Min(1.0, (runTime - s.start) / s.duration) : 1f;
				at = s.from + (s.to - s.from) * f;
				s.moving = f < 1f;
				kind = "move";
			}
			else
			{
				kind = "up";
				at = s.to;
				swipes.Remove(s);
			}
			if(s.fingerId >= 0)
				Input.SetTouch(s.fingerId, kind == "down" ? TouchPhase.Began : kind == "move" ? TouchPhase.Moved : TouchPhase.Ended, at);
			else
				Input.SetMouse(kind, at);
		}

		// `music:` and the clip playing on each source, with its volume.
		static void PrintMusic()
		{
			List<string> playing = new List<string>();
			foreach(AudioSource source in Runtime.All<AudioSource>())
				if(source.isPlaying)
					playing.Add(source.clip.name + " volume " + source.volume.ToString("0.###", CultureInfo.InvariantCulture));
			Print("music: " + (playing.Count == 0 ? "none" : string.Join(", ", playing)));
		}

		static int Int(InputEvent e, int i) { return int.Parse(e.args[i], CultureInfo.InvariantCulture); }
		static float Float(InputEvent e, int i) { return float.Parse(e.args[i], NumberStyles.Float, CultureInfo.InvariantCulture); }
	}
}
