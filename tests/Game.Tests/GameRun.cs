using System;
using System.Diagnostics;
using System.IO;

// Runs the built game as its users start it, each run in its own process with its own prefs file.
public static class GameRun
{
	// A press at (x, y): the mouse on the desktop or in the editor, finger 0 on a touch screen.
	public static string Press(string options, double time, int x, int y)
	{
		bool desktop = options.Contains("Windows");
		string down = desktop ? "mouse down" : "touch 0 began", up = desktop ? "mouse up" : "touch 0 ended";
		return FormattableString.Invariant($"{time} {down} {x} {y}\n{time + 0.05} {up} {x} {y}\n");
	}

	public static string Run(string options, string input, string prefsFile = null, int timeoutMs = 180000)
	{
		string dir = Path.Combine(Path.GetTempPath(), "game-run-" + Guid.NewGuid().ToString("N"));
		Directory.CreateDirectory(dir);
		string inputFile = Path.Combine(dir, "input.txt");
		File.WriteAllText(inputFile, input);
		if(prefsFile == null)
			prefsFile = Path.Combine(dir, "playerprefs.txt");
		string game = Path.Combine(AppContext.BaseDirectory, "Game.dll");
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + game + "\" " + options + " --prefs \"" + prefsFile + "\" \"" + inputFile + "\"");
		start.RedirectStandardOutput = true;
		start.RedirectStandardError = true;
		start.WorkingDirectory = dir;
		using(Process process = Process.Start(start))
		{
			var stdout = process.StandardOutput.ReadToEndAsync();
			var stderr = process.StandardError.ReadToEndAsync();
			if(!process.WaitForExit(timeoutMs))
			{
				process.Kill(true);
				throw new TimeoutException("the game did not end: " + options);
			}
			return stdout.Result + stderr.Result;
		}
	}
}
