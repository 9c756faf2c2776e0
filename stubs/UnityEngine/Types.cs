// Stand-in for the Unity engine (UnityEngine): math, time, input, settings, assets, animation and sound.
// Only the members the game's scripts and the example host call.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Newtonsoft.Json;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z = 0f)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:F2}, {1:F2}, {2:F2}, {3:F2})", r, g, b, a);
	}

	public static class Mathf
	{
		public const float PI = (float) Math.PI;

		public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0f, 1f);

		public static float InverseLerp(float a, float b, float value) => a == b ? 0f : Math.Clamp((value - a) / (b - a), 0f, 1f);

		public static float Abs(float f) => Math.Abs(f);

		public static int Min(int a, int b) => Math.Min(a, b);

		public static float Sin(float f) => (float) Math.Sin(f);
	}

	public static class Time
	{
		internal const float frameTime = 1f / 60f;

		public static float time { get; internal set; }

		public static float deltaTime { get; internal set; }

		/// <summary>
		/// Returns deltaTime unchanged, while Unity smooths it over recent frames.
		/// </summary>
		public static float smoothDeltaTime => deltaTime;

		public static float fixedDeltaTime = 0.02f;

		public static float timeScale = 1f;
	}

	public static class Debug
	{
		/// <summary>
		/// Always true in this stub, while in Unity it is read-only and true only in the Editor and
		/// in development builds.
		/// </summary>
		public static bool isDebugBuild = true;

		public static void Log(object message) => Console.WriteLine(message);

		public static void LogError(object message) => Console.WriteLine("Error: " + message);
	}

	public enum ScreenOrientation { Portrait, LandscapeLeft }

	public static class Screen
	{
		/// <summary>
		/// Screen size and dpi are fixed, settable fields here, while Unity reports the real
		/// display through read-only properties.
		/// </summary>
		public static int width = 1080;
		public static int height = 1920;
		public static float dpi = 480f;
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public enum SystemLanguage { Chinese, English, Japanese, ChineseSimplified, ChineseTraditional }

	public static class Application
	{
		public static string version = "1.0.0";
		public static string persistentDataPath = Path.Combine(Directory.GetCurrentDirectory(), "SaveData");
		public static SystemLanguage systemLanguage = SystemLanguage.English;

		/// <summary>Set by Quit; the host stops when it sees it.</summary>
		public static bool quitRequested;

		/// <summary>
		/// Only prints the URL, while Unity opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("[Application] OpenURL " + url);

		public static void Quit()
		{
			Console.WriteLine("[Application] Quit");
			quitRequested = true;
		}
	}

	/// <summary>
	/// Saved settings: one JSON file in Application.persistentDataPath.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> prefs;
		static string file;

		static Dictionary<string, string> Prefs
		{
			get
			{
				var path = Path.Combine(Application.persistentDataPath, "PlayerPrefs.json");
				if (prefs == null || file != path)
				{
					file = path;
					prefs = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, string>>(File.ReadAllText(path)) : new Dictionary<string, string>();
				}
				return prefs;
			}
		}

		public static int GetInt(string key, int defaultValue = 0) => Prefs.TryGetValue(key, out var v) && int.TryParse(v, out var i) ? i : defaultValue;

		public static string GetString(string key, string defaultValue = "") => Prefs.TryGetValue(key, out var v) ? v : defaultValue;

		public static void SetInt(string key, int value) => SetString(key, value.ToString());

		/// <summary>
		/// Writes the whole JSON file on every set, while Unity keeps changes in memory until
		/// PlayerPrefs.Save or the application quits.
		/// </summary>
		public static void SetString(string key, string value)
		{
			Prefs[key] = value;
			Directory.CreateDirectory(Application.persistentDataPath);
			File.WriteAllText(file, JsonConvert.SerializeObject(prefs));
		}

		internal static void Forget() => prefs = null;
	}

	public enum KeyCode { None, Space, Escape }

	public static class Input
	{
		internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();

		public static bool GetKey(KeyCode key) => held.Contains(key);

		/// <summary>A key the host holds goes down and up within that one frame.</summary>
		public static bool GetKeyDown(KeyCode key) => held.Contains(key);

		/// <summary>Holds the key down for the next frame (for the host).</summary>
		public static void Hold(KeyCode key) => held.Add(key);
	}

	public class Material : Object
	{
		readonly Dictionary<int, float> floats = new Dictionary<int, float>();

		public float GetFloat(int nameID) => floats.TryGetValue(nameID, out var f) ? f : 0f;

		public void SetFloat(int nameID, float value) => floats[nameID] = value;
	}

	public static class Shader
	{
		static readonly List<string> names = new List<string>();

		public static int PropertyToID(string name)
		{
			if (!names.Contains(name))
				names.Add(name);
			return names.IndexOf(name);
		}
	}

	/// <summary>
	/// Plays states by name (a trigger enters the state of the same name). The scene gives each state
	/// its clip's events: after a delay in scaled time, a message to this GameObject.
	/// </summary>
	public class Animator : Behaviour
	{
		public Dictionary<string, List<(float delay, string message)>> events = new Dictionary<string, List<(float, string)>>();
		public string state = "";
		readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
		readonly List<(float time, string message)> pending = new List<(float, string)>();

		/// <summary>An animation event of a state's clip (for the host).</summary>
		public void AddEvent(string stateName, float delay, string message)
		{
			if (!events.ContainsKey(stateName))
				events[stateName] = new List<(float, string)>();
			events[stateName].Add((delay, message));
		}

		public void Play(string stateName)
		{
			state = stateName;
			pending.Clear();
			if (events.TryGetValue(stateName, out var list))
				pending.AddRange(list.Select(e => (Time.time + e.delay, e.message)));
		}

		public void SetTrigger(string name) => Play(name);

		public void SetBool(string name, bool value) => bools[name] = value;

		public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;

		internal void Tick()
		{
			foreach (var e in pending.Where(e => Time.time >= e.time).ToList())
			{
				pending.Remove(e);
				gameObject.SendMessage(e.message);
			}
		}
	}

	public class Collider : Component { }

	public class Camera : Behaviour { }

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);
	}

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		public string text;
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public bool mute;
		bool paused;

		public bool isPlaying { get; private set; }

		public void Play() => (isPlaying, paused) = (true, false);

		public void Pause() => (isPlaying, paused) = (false, isPlaying || paused);

		public void UnPause() => (isPlaying, paused) = (isPlaying || paused, false);

		public void Stop() => (isPlaying, paused) = (false, false);

		/// <summary>Prints the clip's name where the player would hear it.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			if (!mute)
				Console.WriteLine("[Sound] " + clip?.name);
		}
	}

	/// <summary>
	/// Loads files under the Resources folder beside the program; null when missing.
	/// </summary>
	public static class Resources
	{
		public static T Load<T>(string path) where T : Object
		{
			var dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			var file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			if (file == null)
				return null;
			var asset = (T) Activator.CreateInstance(typeof(T));
			asset.name = Path.GetFileName(path);
			if (asset is TextAsset text)
				text.text = File.ReadAllText(file);
			return asset;
		}
	}

	public class AnimationCurve
	{
		float timeStart, valueStart, timeEnd, valueEnd;

		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd)
			=> new AnimationCurve { timeStart = timeStart, valueStart = valueStart, timeEnd = timeEnd, valueEnd = valueEnd };

		public float Evaluate(float time)
		{
			var u = Mathf.InverseLerp(timeStart, timeEnd, time);
			return valueStart + (valueEnd - valueStart) * u * u * (3f - 2f * u);
		}
	}
}
