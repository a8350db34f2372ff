// The start: reads the stand-in device's options, registers the scenes and runs the game headless.
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Turns the command-line arguments into a HostOptions, registers the scenes and returns Host.Run's
/// result as the exit code; an unknown option ending in 2 stops it before anything is registered.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		HostOptions options = new HostOptions();
		// Options that take a value read the next argument with ++i and skip it; any other bare
		// word becomes inputFile, a later one replacing an earlier.
		for(int i = 0; i < args.Length; i++)
		{
			switch(args[i])
			{
			case "--platform":
				options.platform = (RuntimePlatform) Enum.Parse(typeof(RuntimePlatform), args[++i]);
				break;
			case "--screen":
				// "1280x720" gives width 1280 and height 720.
				string[] size = args[++i].Split('x');
				options.screenWidth = int.Parse(size[0]);
				options.screenHeight = int.Parse(size[1]);
				break;
			case "--dpi":
				options.dpi = float.Parse(args[++i], CultureInfo.InvariantCulture);
				break;
			case "--offline":
				options.offline = true;
				break;
			case "--seed":
				options.seed = int.Parse(args[++i]);
				break;
			case "--prefs":
				options.prefsPath = args[++i];
				break;
			case "--seconds":
				options.seconds = float.Parse(args[++i], CultureInfo.InvariantCulture);
				break;
			default:
				if(args[i].StartsWith("--"))
				{
					Console.Error.WriteLine("unknown option " + args[i]);
					return 2;
				}
				options.inputFile = args[i];
				break;
			}
		}
		Scenes.Register();
		return Host.Run(options);
	}
}
