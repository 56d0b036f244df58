// Stand-in for the Unity engine's services (Time, Screen, Application, Debug, Input, Resources):
// only the members that the game's files call, with the fixed behaviour the host needs.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class Time
	{
		// Fixed, so runs repeat exactly.
		public static float deltaTime { get { return 1f / 60f; } }
		internal static float time { get { return EngineLoop.Frame / 60f; } }
		public static float realtimeSinceStartup { get { return time; } }

	}

	public static class Screen
	{
		public static int width { get { return 960; } }
		public static int height { get { return 640; } }
	}

	public static class Application
	{
		// The host sets the home folder; the save file lands in <home>/Documents.
		public static string Home = "userdata";

		public static string dataPath { get { return Path.Combine(Path.GetFullPath(Home), "Game.app", "Data"); } }

		public static void LoadLevel(string name) { EngineLoop.RequestLoad(name); }

		public static int targetFrameRate = 30;

		public static void OpenURL(string url) { EngineLoop.Trace("OpenURL " + url); }
	}

	/// <summary>
	/// Seeded the same way at each start, so runs repeat exactly.
	/// </summary>
	public static class Random
	{
		private static System.Random sRandom = new System.Random(0);
		private static int sSeed;

		public static int seed { get { return sSeed; } set { sSeed = value; sRandom = new System.Random(value); } }

		public static float Range(float min, float max) { return min + (float)sRandom.NextDouble() * (max - min); }

		// The maximum is exclusive, as in Unity.
		public static int Range(int min, int max) { return max <= min ? min : sRandom.Next(min, max); }
	}

	/// <summary>
	/// The device is the host's home folder: its name is the device name, and a hash of its full
	/// path the unique identifier, so two hosts with two homes are two devices.
	/// </summary>
	public static class SystemInfo
	{
		public static string deviceName { get { return Path.GetFileName(Path.GetFullPath(Application.Home).TrimEnd(Path.DirectorySeparatorChar)); } }

		public static string deviceUniqueIdentifier
		{
			get { return Convert.ToHexString(System.Security.Cryptography.SHA1.HashData(System.Text.Encoding.UTF8.GetBytes(Path.GetFullPath(Application.Home)))).ToLowerInvariant(); }
		}
	}

	public static class Debug
	{
		public static void Log(object message) { EngineLoop.Trace("Log " + message); }
	}

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	/// <summary>The layers by name: Unity's built-in ones (no project layers are set).</summary>
	public struct LayerMask
	{
		private static readonly string[] sBuiltIn = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };

		public static int NameToLayer(string layerName)
		{
			return layerName == "" ? -1 : Array.IndexOf(sBuiltIn, layerName);
		}
	}

	public struct Touch
	{
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	/// <summary>
	/// The host's scripted touches, as a phone reports them: screen pixels, origin bottom left.
	/// </summary>
	public static class Input
	{
		private struct Event { public int frame; public string kind; public Vector2 pos; public string text; }

		private static readonly List<Event> sScript = new List<Event>();
		private static readonly List<Touch> sTouches = new List<Touch>();
		private static bool sDown;
		private static bool sPressed;
		private static bool sReleased;
		private static Vector2 sPos;
		private static bool sShake;
		private static bool sBlow;

		public static void ClearScript() { sScript.Clear(); sTouches.Clear(); sDown = false; sShake = sBlow = false; }

		/// <summary>Adds one event: kind is down, move or up; x, y in screen pixels.</summary>
		public static void AddEvent(int frame, string kind, float x, float y)
		{
			sScript.Add(new Event { frame = frame, kind = kind, pos = new Vector2(x, y) });
		}

		/// <summary>Adds one line typed on the on-screen keyboard.</summary>
		public static void AddText(int frame, string text)
		{
			sScript.Add(new Event { frame = frame, kind = "text", text = text });
		}

		/// <summary>Adds a shake of the device (kind "shake") or a blow into its microphone ("blow") for one frame.</summary>
		public static void AddDeviceEvent(int frame, string kind)
		{
			sScript.Add(new Event { frame = frame, kind = kind });
		}

		internal static void BeginFrame(int frame)
		{
			sTouches.Clear();
			sShake = sBlow = false;
			foreach (Event e in sScript)
			{
				if (e.frame == frame && e.kind == "text") TouchScreenKeyboard.Type(e.text);
				if (e.frame == frame && e.kind == "shake") sShake = true;
				if (e.frame == frame && e.kind == "blow") sBlow = true;
			}
			sPressed = sReleased = false;
			bool hadTouch = sDown;
			Touch t = new Touch { position = sPos, phase = TouchPhase.Stationary };
			foreach (Event e in sScript)
			{
				if (e.frame != frame) continue;
				t.deltaPosition = e.pos - sPos;
				t.position = sPos = e.pos;
				if (e.kind == "down") { t.phase = TouchPhase.Began; sDown = true; sPressed = true; }
				else if (e.kind == "move" && sDown) t.phase = TouchPhase.Moved;
				else if (e.kind == "up" && sDown) { t.phase = TouchPhase.Ended; sDown = false; sReleased = true; hadTouch = true; }
			}
			if (sDown || hadTouch) sTouches.Add(t);
		}

		public static int touchCount { get { return sTouches.Count; } }

		public static Touch GetTouch(int index) { return sTouches[index]; }

		// A phone reports a touch as "Fire1" (mouse button 0) too.
		public static bool GetButton(string buttonName) { return buttonName == "Fire1" && sDown; }

		public static bool GetButtonDown(string buttonName) { return buttonName == "Fire1" && sPressed; }

		public static bool GetButtonUp(string buttonName) { return buttonName == "Fire1" && sReleased; }

		public static bool GetMouseButton(int button) { return button == 0 && sDown; }

		public static Vector3 mousePosition { get { return sPos; } }

		// A device at rest feels gravity (1 g); a shake of the script's input, 3 g for its frame.
		public static Vector3 acceleration { get { return sShake ? new Vector3(0f, -3f, 0f) : new Vector3(0f, -1f, 0f); } }

		internal static bool IsBlowing { get { return sBlow; } }
	}

	/// <summary>
	/// The microphone: it records silence, except a full-scale sound in the frames the script's
	/// input blows into it.
	/// </summary>
	public static class Microphone
	{
		private static AudioClip sClip;
		private static int sFrequency;

		public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
		{
			sFrequency = frequency;
			sClip = new AudioClip { length = lengthSec, samples = lengthSec * frequency, recording = true };
			return sClip;
		}

		public static void End(string deviceName)
		{
			if (sClip != null) sClip.recording = false;
			sClip = null;
		}

		public static bool IsRecording(string deviceName) { return sClip != null; }

		// The sample being recorded now: one frame's worth of samples a frame, round the clip.
		public static int GetPosition(string deviceName)
		{
			if (sClip == null) return 0;
			return (int)((long)EngineLoop.Frame * sFrequency / 60 % sClip.samples);
		}
	}

	public enum TouchScreenKeyboardType { Default }

	/// <summary>
	/// The on-screen keyboard: a text line of the script, typed while it is open, ends it (done).
	/// </summary>
	public class TouchScreenKeyboard
	{
		private static TouchScreenKeyboard sOpen;

		public string text;
		public bool done;
		public bool active;

		// The script's text lines have no input field to hide.
		public static bool hideInput { get; set; }

		public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType keyboardType)
		{
			sOpen = new TouchScreenKeyboard { text = text, active = true };
			EngineLoop.Trace("keyboard open \"" + text + "\"");
			return sOpen;
		}

		internal static void Type(string text)
		{
			if (sOpen == null) return;
			sOpen.text = text;
			sOpen.done = true;
			sOpen.active = false;
			sOpen = null;
			EngineLoop.Trace("keyboard done \"" + text + "\"");
		}
	}

	public class TextAsset : Object
	{
		internal string mText = "";

		public string text { get { return mText; } }

		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes(mText); } }
	}

	public static class Resources
	{
		private static readonly string[] sTextExtensions = { ".txt", ".bytes", ".csv", ".xml", ".json" };

		// Resources.Load looks here; the build copies src/Resources next to the program.
		public static string Root = Path.Combine(AppContext.BaseDirectory, "Resources");

		public static Object Load(string path)
		{
			Object text = LoadText(path);
			if (text != null) return text;
			// Art that no file serves is a blank placeholder.
			return path.StartsWith("Textures", StringComparison.OrdinalIgnoreCase)
				? EngineLoop.Placeholder(typeof(Texture2D), path)
				: EngineLoop.Placeholder(typeof(GameObject), path);
		}

		public static void UnloadUnusedAssets() { }

		public static Object Load(string path, Type type)
		{
			if (type == typeof(TextAsset)) return LoadText(path);
			return EngineLoop.Placeholder(type, path);
		}

		// Case-insensitive, as the game's paths differ in case from the files.
		private static TextAsset LoadText(string path)
		{
			string dir = Root;
			string[] parts = path.Replace('\\', '/').Split('/');
			for (int i = 0; i < parts.Length; i++)
			{
				if (!Directory.Exists(dir)) return null;
				string found = null;
				if (i < parts.Length - 1)
				{
					foreach (string d in Directory.GetDirectories(dir))
						if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) { found = d; break; }
				}
				else
				{
					foreach (string f in Directory.GetFiles(dir))
						if (string.Equals(Path.GetFileNameWithoutExtension(f), parts[i], StringComparison.OrdinalIgnoreCase)
							&& Array.IndexOf(sTextExtensions, Path.GetExtension(f).ToLowerInvariant()) >= 0) { found = f; break; }
				}
				if (found == null) return null;
				dir = found;
			}
			return new TextAsset { name = parts[parts.Length - 1], mText = File.ReadAllText(dir) };
		}
	}
}
