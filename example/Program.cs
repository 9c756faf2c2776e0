/*
 * Drives the game from text. Start hooks scene loading to Scenes.Build, builds the managers, loads
 * the stage select and steps once. Main then passes each input line to Command until input ends or
 * a quit is requested. Command finds the object named by its argument and acts on it by sending
 * the message or invoking the listener that real input would. It steps once more unless it
 * rejected the command. Show and Format print an object's public state through reflection.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The example host: plays the Unity player's part. It builds the kept Managers object, opens the stage
/// select, then reads one command a line from standard input and runs a frame after each.
/// </summary>
public static class Program
{
	public static void Main()
	{
		Start();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Start()
	{
		// Subscribed before the first LoadScene, so every scene loaded from here on, StageSelect
		// included, gets its objects built.
		SceneManager.sceneLoaded += (scene, mode) => Scenes.Build(scene.name);
		Engine.Build("", Scenes.Managers);
		SceneManager.LoadScene("StageSelect");
		Engine.Step();
	}

	public static void Command(string line)
	{
		Console.WriteLine("> " + line);
		// At most two parts, so everything after the first space, spaces included, is the
		// argument; a bare command gets an empty one.
		var parts = line.Trim().Split(' ', 2);
		var arg = parts.Length > 1 ? parts[1].Trim() : "";
		// GameObject.Find returns only active objects, so an inactive target counts as missing.
		var target = GameObject.Find(arg);
		switch (parts[0])
		{
			case "load":
			case "add":
				if (!Scenes.Has(arg))
				{
					Console.WriteLine("No scene " + arg);
					return;
				}
				SceneManager.LoadScene(arg, parts[0] == "add" ? LoadSceneMode.Additive : LoadSceneMode.Single);
				break;
			case "click":
				// Searches the target first and then its children depth first, so naming a parent
				// clicks the first button inside it.
				var button = target == null ? null : Descendants(target.transform).Select(t => t.GetComponent<Button>()).FirstOrDefault(b => b != null);
				if (button == null || !button.interactable)
				{
					Console.WriteLine("No active button " + arg);
					return;
				}
				button.onClick.Invoke();
				break;
			case "tap":
				// Walks up from the target to the nearest object with a Collider, so a child can
				// be tapped through its parent's collider.
				var touched = target == null ? null : Ancestors(target.transform).FirstOrDefault(t => t.GetComponent<Collider>() != null);
				if (touched == null)
				{
					Console.WriteLine("Nothing to tap at " + arg);
					return;
				}
				touched.gameObject.SendMessage("OnMouseDown");
				break;
			case "key":
				if (!Enum.TryParse(arg, true, out KeyCode key))
				{
					Console.WriteLine("No key " + arg);
					return;
				}
				Input.Hold(key);
				break;
			case "enter":
			case "exit":
				var girl = UnityEngine.Object.FindObjectOfType<Girl>();
				if (target == null || girl == null)
				{
					Console.WriteLine("No block " + arg + " or no girl");
					return;
				}
				target.SendMessage(parts[0] == "enter" ? "OnTriggerEnter" : "OnTriggerExit", girl.GetComponent<Collider>());
				break;
			case "wait":
				// A bad or missing number leaves seconds at 0. The loop starts at 1, so with the
				// step after the switch "wait 1" makes 60 steps (59 here), "wait 0.5" makes 30 and
				// "wait 0" makes 1.
				float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds);
				for (int i = 1; i < seconds * 60f; i++)
				{
					Engine.Step();
				}
				break;
			case "show":
				if (target == null)
				{
					Console.WriteLine("No active object " + arg);
					return;
				}
				Show(target);
				break;
			default:
				Console.WriteLine("Unknown command " + line);
				return;
		}
		Engine.Step();
	}

	static IEnumerable<Transform> Ancestors(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			yield return t;
		}
	}

	static IEnumerable<Transform> Descendants(Transform t)
	{
		yield return t;
		for (int i = 0; i < t.childCount; i++)
		{
			foreach (var d in Descendants(t.GetChild(i)))
			{
				yield return d;
			}
		}
	}

	/// <summary>
	/// Prints the object's active state, position and each component's public fields and properties.
	/// </summary>
	static void Show(GameObject go)
	{
		Console.WriteLine($"{go.name}: active {go.activeSelf}, position {go.transform.position}");
		foreach (var c in go.GetComponents<Component>())
		{
			var type = c.GetType();
			// Public instance fields and properties, without those declared on Component or
			// UnityEngine.Object and without indexers, which GetValue cannot read without an
			// index. Each getter is wrapped so Format can catch what it throws.
			var members = type.GetFields(BindingFlags.Public | BindingFlags.Instance).Select(f => (f.Name, Get: (Func<object>) (() => f.GetValue(c))))
				.Concat(type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
					.Where(p => p.DeclaringType != typeof(Component) && p.DeclaringType != typeof(UnityEngine.Object) && p.GetIndexParameters().Length == 0)
					.Select(p => (p.Name, Get: (Func<object>) (() => p.GetValue(c)))));
			Console.WriteLine("  " + type.Name + ": " + string.Join(", ", members.Select(m => (m.Name, Value: Format(m.Get))).Where(m => m.Value != null).Select(m => m.Name + " = " + m.Value)));
		}
	}

	/// <summary>
	/// The value as text; null for a collection or a value with no text of its own.
	/// </summary>
	static string Format(Func<object> get)
	{
		try
		{
			var value = get();
			if (value is UnityEngine.Object o)
			{
				return o ? o.name : "null";
			}
			if (value is string s)
			{
				return "\"" + s.Replace("\n", "\\n") + "\"";
			}
			// Collections and values whose ToString gives only the type name return null and are
			// dropped by Show; a null value is dropped too, since both sides of the comparison are
			// then null.
			return value is System.Collections.IEnumerable || value?.ToString() == value?.GetType().ToString() ? null : value?.ToString() ?? "null";
		}
		catch (Exception)
		{
			return "?";
		}
	}
}
