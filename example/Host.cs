// Unity's part: builds a level's scene as its scene file would, calls Start, runs frames and loads.
using UnityEngine;

public static class Host
{
	// The loaded level's script; null outside the levels.
	public static ingameGUI gui;

	public static bool Load(string level)
	{
		Application.LoadLevel(level);
		return EndFrame();
	}

	// One frame: OnGUI once, then the load it asked for, if any; true if a level loaded.
	public static bool Frame()
	{
		GUI.drawn.Clear();
		if (gui != null) gui.OnGUI();
		GUI.click = null;
		return EndFrame();
	}

	static bool EndFrame()
	{
		if (!Application.EndFrame()) return false;
		string name = Application.loadedLevelName;
		gui = null;
		if (!name.StartsWith("Level ")) return true;
		int.TryParse(name.Substring(6), out int number);
		// The source is muted as a panel leaves it: Start is what turns the level's sound on.
		new GameObject("midPoint").AddComponent<AudioSource>().mute = true;
		attachTrailer trailer = new GameObject("trailer").AddComponent<attachTrailer>();
		Parkingspace parkingLot = new GameObject("parkingLot").AddComponent<Parkingspace>();
		parkingLot.nextLevelName = number >= 15 ? "mainMenu" : "Level " + (number + 1);
		gui = new GameObject("GUI").AddComponent<ingameGUI>();
		gui.popupBox = Blank("popupBox", 500, 300);
		gui.overviewBtn = Blank("overviewBtn", 60, 60);
		gui.refreshBtn = Blank("refreshBtn", 60, 60);
		gui.nextLvlBtn = Blank("nextLvlBtn", 60, 60);
		gui.skipLvlBtn = Blank("skipLvlBtn", 60, 60);
		gui.style = new GUIStyle();
		gui.timerStyle = new GUIStyle();
		gui.countStyle = new GUIStyle();
		gui.trailer = trailer;
		gui.parkingLot = parkingLot;
		gui.Start();
		return true;
	}

	static Texture2D Blank(string name, int width, int height) => new Texture2D(width, height) { name = name };
}
