// Stand-in for the Unity engine, its IMGUI renderer and its games service (Social): only the members
// that src/ and example/ call. The host (example/) sets the screen and the click, advances time and
// ends each frame; the renderer only records what is drawn, where it lands on the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public class Object { public string name { get; set; } }
	public class Component : Object { public GameObject gameObject { get; internal set; } }
	public class Behaviour : Component { }
	public class MonoBehaviour : Behaviour { }
	public class Camera : Behaviour { }
	public class AudioSource : Behaviour { public bool mute; }

	public class GameObject : Object
	{
		// The loaded scene's objects; a load empties it.
		internal static readonly List<GameObject> scene = new List<GameObject>();
		readonly List<Component> components = new List<Component>();

		public GameObject(string name) { this.name = name; scene.Add(this); }
		public static GameObject Find(string name) => scene.Find(o => o.name == name);
		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this, name = name };
			components.Add(component);
			return component;
		}
		public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);
	}

	public class Texture : Object { public int width, height; }
	public class Texture2D : Texture { public Texture2D(int width, int height) { this.width = width; this.height = height; } }
	public class TextAsset : Object { public string text; }

	public static class Resources
	{
		// Reads the file of that name, whatever its extension, under the output's Resources/ folder.
		public static Object Load(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			return file == null ? null : new TextAsset { name = Path.GetFileName(path), text = File.ReadAllText(file) };
		}
	}

	public enum FontStyle { Normal, Bold, Italic }
	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public static Color yellow => new Color(1, 1, 0, 1);
		public static Color white => new Color(1, 1, 1, 1);
	}
	public class GUIStyleState { public Color textColor; }
	public class GUIStyle
	{
		public GUIStyleState normal = new GUIStyleState();
		public int fontSize;
		public FontStyle fontStyle;
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
	}
	public struct Quaternion
	{
		public float x, y, z, w;
		public static Quaternion identity => new Quaternion { w = 1 };
	}
	public struct Matrix4x4
	{
		float[] m; // the top three rows, row by row: rotation times scale, then translation

		public static Matrix4x4 TRS(Vector3 t, Quaternion q, Vector3 s)
		{
			float x = q.x, y = q.y, z = q.z, w = q.w;
			return new Matrix4x4 { m = new[] {
				(1 - 2 * (y * y + z * z)) * s.x, 2 * (x * y - z * w) * s.y, 2 * (x * z + y * w) * s.z, t.x,
				2 * (x * y + z * w) * s.x, (1 - 2 * (x * x + z * z)) * s.y, 2 * (y * z - x * w) * s.z, t.y,
				2 * (x * z - y * w) * s.x, 2 * (y * z + x * w) * s.y, (1 - 2 * (x * x + y * y)) * s.z, t.z } };
		}
		public Vector3 MultiplyPoint3x4(Vector3 p) => new Vector3(
			m[0] * p.x + m[1] * p.y + m[2] * p.z + m[3],
			m[4] * p.x + m[5] * p.y + m[6] * p.z + m[7],
			m[8] * p.x + m[9] * p.y + m[10] * p.z + m[11]);
	}
	public struct Rect
	{
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(1, 1, 1));
		// What was drawn, with its rectangle on the screen; the host reads and clears it each frame.
		public static readonly List<(string kind, string text, Rect rect)> drawn = new List<(string, string, Rect)>();
		// The click the host set for this frame, in screen pixels; the button it hits uses it up.
		public static Vector3? click;

		public static void Label(Rect position, string text, GUIStyle style) => Draw("label", text, position);
		public static void Box(Rect position, Texture image, GUIStyle style) => Draw("box", image.name, position);
		public static bool Button(Rect position, Texture image, GUIStyle style)
		{
			Rect r = Draw("button", image.name, position);
			bool hit = click is Vector3 c && c.x >= r.x && c.x < r.x + r.width && c.y >= r.y && c.y < r.y + r.height;
			if (hit) click = null;
			return hit;
		}
		static Rect Draw(string kind, string text, Rect position)
		{
			Vector3 a = matrix.MultiplyPoint3x4(new Vector3(position.x, position.y, 0));
			Vector3 b = matrix.MultiplyPoint3x4(new Vector3(position.x + position.width, position.y + position.height, 0));
			Rect onScreen = new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
			drawn.Add((kind, text, onScreen));
			return onScreen;
		}
	}

	public static class Screen { public static int width = 1280, height = 720; }
	public static class Mathf { public static float Round(float f) => (float)Math.Round(f); }

	public static class Time
	{
		public static float timeScale = 1;
		public static float timeSinceLevelLoad { get; internal set; }
		// The host lets that many seconds of real time pass.
		public static void Advance(float seconds) => timeSinceLevelLoad += seconds * timeScale;
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
		public static void SetInt(string key, int value) => ints[key] = value;
		public static void DeleteAll() => ints.Clear();
	}

	public static class Application
	{
		static readonly List<string> levels = new List<string>(); // in the order first loaded
		static string asked;
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel => levels.IndexOf(loadedLevelName);
		public static void LoadLevel(string name) => asked = name;
		public static void LoadLevel(int index) => asked = levels[index];

		// The host ends each frame here, and a load asked for during it happens; true if one did.
		public static bool EndFrame()
		{
			if (asked == null) return false;
			if (!levels.Contains(asked)) levels.Add(asked);
			loadedLevelName = asked;
			asked = null;
			Time.timeSinceLevelLoad = 0;
			GameObject.scene.Clear();
			return true;
		}
	}

	// The games service: keeps the last score of each leaderboard and the progress of each achievement.
	public static class Social
	{
		public static readonly Dictionary<string, long> scores = new Dictionary<string, long>();
		public static readonly Dictionary<string, double> progress = new Dictionary<string, double>();
		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			if (board != null) scores[board] = score;
			callback(board != null);
		}
		public static void ReportProgress(string achievementID, double percent, Action<bool> callback)
		{
			progress[achievementID] = percent;
			callback(true);
		}
	}
}
