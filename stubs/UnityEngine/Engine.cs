// Stand-in for the Unity player's frame loop: lifecycle calls, coroutines, Invoke and animation events.
// The example host and the tests step it; the real engine cannot run here.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Steps frames of a fixed 1/60 s, scaled by Time.timeScale.
	/// </summary>
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<(MonoBehaviour target, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Action> posted = new List<Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static string currentScene = "";
		internal static int deferring;
		static int frame;

		/// <summary>
		/// Builds objects as a scene load does: Awake runs once everything built and wired is there.
		/// </summary>
		public static void Build(string scene, Action build)
		{
			var previous = currentScene;
			int first = objects.Count;
			currentScene = scene;
			deferring++;
			try
			{
				build();
			}
			finally
			{
				deferring--;
				currentScene = previous;
			}
			foreach (var go in objects.Skip(first).ToList())
				AwakeObject(go);
		}

		/// <summary>
		/// One frame: pending scene loads, Start, Update, coroutines, Invoke and animation events.
		/// </summary>
		public static void Step()
		{
			frame++;
			objects.RemoveAll(o => o.destroyed);
			var actions = posted.ToArray();
			posted.Clear();
			foreach (var action in actions)
				action();
			SceneManager.LoadPending();
			Time.deltaTime = Time.frameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			var behaviours = objects.SelectMany(o => o.components).OfType<MonoBehaviour>().ToList();
			foreach (var b in behaviours.Where(b => !b.started))
			{
				if (!Live(b))
					continue;
				b.started = true;
				if (Call(b, "Start") is IEnumerator routine)
					b.StartCoroutine(routine);
			}
			foreach (var b in behaviours.Where(b => b.started))
			{
				if (Live(b))
					Call(b, "Update");
			}
			foreach (var c in coroutines.ToList())
			{
				if (!c.owner)
					coroutines.Remove(c);
				else if (c.frame < frame && Time.time >= c.resumeAt && !(c.routine.Current is Coroutine inner && !inner.done))
					Advance(c);
			}
			foreach (var invoke in invokes.Where(i => Time.time >= i.time).ToList())
			{
				invokes.Remove(invoke);
				if (invoke.target)
					Call(invoke.target, invoke.method);
			}
			foreach (var animator in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<Animator>().ToList())
				animator.Tick();
			Input.held.Clear();
		}

		/// <summary>
		/// Destroys everything and forgets all state; clears the saved data folder unless told to keep it.
		/// </summary>
		public static void Reset(bool clearData = true)
		{
			foreach (var go in objects.ToList())
				go.DestroyTree();
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			posted.Clear();
			SceneManager.Reset();
			currentScene = "";
			Time.time = Time.deltaTime = 0f;
			Time.timeScale = 1f;
			Input.held.Clear();
			Application.quitRequested = false;
			if (clearData && Directory.Exists(Application.persistentDataPath))
				Directory.Delete(Application.persistentDataPath, true);
			PlayerPrefs.Forget();
		}

		/// <summary>
		/// Runs an action at the start of the next frame, as a callback from a native SDK arrives.
		/// </summary>
		internal static void Post(Action action) => posted.Add(action);

		internal static Component Attach(GameObject go, Component component)
		{
			component.owner = go;
			go.components.Add(component);
			return component;
		}

		internal static void AwakeTree(GameObject go)
		{
			AwakeObject(go);
			foreach (var child in go.transform.children.ToList())
				AwakeTree(child.gameObject);
		}

		static void AwakeObject(GameObject go)
		{
			foreach (var b in go.components.OfType<MonoBehaviour>().ToList())
				Awake(b);
		}

		internal static void Awake(MonoBehaviour b)
		{
			if (b.awoken || deferring > 0 || !b || !b.gameObject.activeInHierarchy)
				return;
			b.awoken = true;
			Call(b, "Awake");
		}

		static bool Live(MonoBehaviour b) => b && b.awoken && b.enabled && b.gameObject.activeInHierarchy;

		internal static object Call(MonoBehaviour b, string name)
			=> Method(b.GetType(), name)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, null, null);

		/// <summary>
		/// The named instance method, public or private, of the type or one of its base types.
		/// </summary>
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out var found))
				return found;
			for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				found = t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).FirstOrDefault(m => m.Name == name);
			return methods[(type, name)] = found;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			var c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		static void Advance(Coroutine c)
		{
			if (!c.routine.MoveNext())
			{
				c.done = true;
				coroutines.Remove(c);
				return;
			}
			c.frame = frame;
			c.resumeAt = c.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0f;
		}
	}

	/// <summary>
	/// A running coroutine: a null yield waits a frame, WaitForSeconds waits in scaled time.
	/// </summary>
	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal int frame;
		internal float resumeAt;
		internal bool done;
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
