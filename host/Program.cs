using System;
using System.Globalization;
using System.IO;
using UnityEngine;

/// <summary>
/// The start: does Unity's part. Creates the boot objects, loads the scene, runs the frames with
/// the scripted input and prints the trace and the screen.
/// </summary>
public static class Program
{
	private const string Usage = "usage: Host [SCENE] [--frames N] [--input FILE] [--lang EN|JA] [--home DIR] [--dump N] [--signed-in] [--link DIR]";

	public static int Main(string[] args)
	{
		string scene = "UI_Title";
		int frames = 600;
		int dump = -1;
		EngineLoop.LinkChannel = Environment.GetEnvironmentVariable("GAME_LINK");
		try
		{
			for (int i = 0; i < args.Length; i++)
			{
				switch (args[i])
				{
					case "--frames": frames = int.Parse(args[++i]); break;
					case "--input": ReadInput(args[++i]); break;
					case "--lang": Global.LanguageType = (Global.eLanguageType)Enum.Parse(typeof(Global.eLanguageType), args[++i], true); break;
					case "--home": Application.Home = args[++i]; break;
					case "--dump": dump = int.Parse(args[++i]); break;
					case "--signed-in": Social.SignedIn = true; break;
					case "--link": EngineLoop.LinkChannel = args[++i]; break;
					default:
						if (args[i].StartsWith("-")) throw new ArgumentException("unknown option " + args[i]);
						scene = args[i];
						break;
				}
			}
		}
		catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is IOException)
		{
			Console.Error.WriteLine(e.Message);
			Console.Error.WriteLine(Usage);
			return 2;
		}
		if (Scenes.Find(scene) == null)
		{
			Console.Error.WriteLine("scene " + scene + " is not in the scene table");
			return 2;
		}

		// The app's folders, as the device has them.
		Directory.CreateDirectory(Path.Combine(Application.Home, "Documents"));
		Scenes.Boot();
		// A run that starts past the title has the home's save loaded, as the title leaves it.
		if (scene != "UI_Title") SaveLoad.BackUpProcess.LoadProcess();
		EngineLoop.LoadScene(scene);
		for (int f = 1; f <= frames; f++)
		{
			EngineLoop.RunFrame();
			if (f == dump) PrintScreen();
		}
		PrintScreen();
		return 0;
	}

	private static void PrintScreen()
	{
		Console.WriteLine("screen at frame " + EngineLoop.Frame + " (" + EngineLoop.SceneName + "):");
		foreach (string line in EngineLoop.ScreenDump()) Console.WriteLine("  " + line);
	}

	// One event a line: FRAME down|move|up X Y, FRAME text STRING, or FRAME shake|blow (the device
	// shaken, or blown into its microphone, for that frame).
	private static void ReadInput(string path)
	{
		foreach (string raw in File.ReadAllLines(path))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			string[] p = line.Split(new[] { ' ', '\t' }, 3, StringSplitOptions.RemoveEmptyEntries);
			int frame = int.Parse(p[0]);
			if (p[1] == "down" || p[1] == "move" || p[1] == "up")
			{
				string[] xy = p[2].Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
				Input.AddEvent(frame, p[1], float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
			}
			else if (p[1] == "shake" || p[1] == "blow")
			{
				Input.AddDeviceEvent(frame, p[1]);
			}
			else if (p[1] == "text")
			{
				Input.AddText(frame, p.Length > 2 ? p[2] : "");
			}
			else
			{
				throw new ArgumentException("bad input line: " + line);
			}
		}
	}
}
