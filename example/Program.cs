// Plays levels of ingameGUI from steps on standard input, one a line, each line one frame.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Program
{
	public static void Main()
	{
		// The invariant culture makes float.Parse read "4.6" with a dot and makes the printed time
		// scale use one, whatever the machine's locale.
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Splitting into at most two words keeps the argument whole, so "level Level 3" gives
			// the step "level" and the argument "Level 3".
			string[] words = line.Trim().Split(' ', 2);
			string arg = words.Length > 1 ? words[1] : "";
			bool loaded = false;
			try
			{
				// A step may be unknown or malformed, yet the frame below still runs, so every
				// input line costs exactly one frame, an empty line included.
				if (!Step(words[0], arg, ref loaded)) Console.WriteLine("unknown step: " + line);
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("bad step: " + line);
			}
			// A load can come from the step itself through Host.Load, or from a button clicked
			// during this frame's OnGUI; either one sets loaded.
			loaded |= Host.Frame();
			Print(loaded);
		}
	}

	static bool Step(string step, string arg, ref bool loaded)
	{
		string[] numbers = arg.Split(' ');
		switch (step)
		{
			case "": return true;
			case "screen": Screen.width = int.Parse(numbers[0]); Screen.height = int.Parse(numbers[1]); return true;
			case "login": GameVars.isLoggedIn = true; return true;
			// Host.Load ends a frame itself, so the new level is built and started before this
			// line's own frame draws it.
			case "level": loaded = Host.Load(arg); return true;
			case "wait": Time.Advance(float.Parse(arg)); return true;
			case "click": GUI.click = new Vector3(float.Parse(numbers[0]), float.Parse(numbers[1]), 0); return true;
			// The result is parsed ignoring case, so "video skipped" sets Skipped for the next
			// rewarded video.
			case "video": Advertisement.nextResult = Enum.Parse<ShowResult>(arg, true); return true;
		}
		ingameGUI gui = Host.gui;
		// These five steps set flags on the loaded level; checking the name first lets any other
		// word fall through as unknown.
		if (!new[] { "attach", "hit", "timeout", "park", "pause" }.Contains(step)) return false;
		if (gui == null) Console.WriteLine("no level is loaded");
		else if (step == "attach") gui.trailer.isAttached = true;
		else if (step == "hit") gui.hittedSomething = true;
		else if (step == "timeout") gui.outOfTime = true;
		else if (step == "park") gui.parked = true;
		else gui.pauze = true;
		return true;
	}

	// The frame's drawings, then the state after it.
	static void Print(bool loaded)
	{
		foreach (var (kind, text, r) in GUI.drawn)
			Console.WriteLine($"  {kind} \"{text}\" at ({r.x}, {r.y}, {r.width}, {r.height})");
		string level = Application.loadedLevelName;
		if (loaded) Console.WriteLine("loaded " + level);
		GameObject midPoint = GameObject.Find("midPoint");
		Console.Write($"[{level}] timeScale {Time.timeScale}, ads {Advertisement.shown}, interstitials {Prime31.AdMobAndroid.shown}");
		// midPoint exists only while a "Level " scene is loaded, because a load empties the scene
		// and only those levels rebuild it; Host.gui is then set.
		if (midPoint != null)
		{
			string next = Host.gui.parkingLot.nextLevelName;
			Console.Write($", midPoint muted {((AudioSource)midPoint.GetComponent(typeof(AudioSource))).mute}, leaderBoardID {Host.gui.leaderBoardID}" +
				$", best time {PlayerPrefs.GetInt(level + " time")}, unlocked {level}={PlayerPrefs.GetInt(level)} {next}={PlayerPrefs.GetInt(next)}");
		}
		Console.WriteLine("\n  scores: " + string.Join(" ", Social.scores.Select(s => s.Key + "=" + s.Value)) +
			"; achievements: " + string.Join(" ", Social.progress.Select(p => p.Key + "=" + p.Value)));
	}
}
