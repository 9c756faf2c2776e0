// Stand-in for UnityEngine.SceneManagement: scenes load at the start of the next frame, and the host
// builds each scene's objects when sceneLoaded is raised.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	/// <summary>A loaded scene; the name is null when the scene is not loaded.</summary>
	public struct Scene
	{
		internal Scene(string name)
		{
			this.name = name;
		}

		public string name { get; }
	}

	public static class SceneManager
	{
		internal const string KeptScene = "DontDestroyOnLoad";
		static readonly List<string> loaded = new List<string>();
		static readonly List<(string name, LoadSceneMode mode)> pending = new List<(string, LoadSceneMode)>();

		public static event Action<Scene, LoadSceneMode> sceneLoaded;

		public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) => pending.Add((sceneName, mode));

		public static void LoadSceneAsync(string sceneName) => LoadScene(sceneName);

		/// <summary>Destroys the scene's objects.</summary>
		public static void UnloadScene(string sceneName)
		{
			loaded.Remove(sceneName);
			Console.WriteLine($"[Scene] {sceneName} unloaded");
			foreach (var go in Engine.objects.Where(g => g && g.transform.parent == null && g.scene.name == sceneName).ToList())
				go.DestroyTree();
		}

		public static Scene GetSceneByName(string name) => new Scene(loaded.Contains(name) ? name : null);

		internal static void LoadPending()
		{
			var loads = pending.ToArray();
			pending.Clear();
			foreach (var (name, mode) in loads)
			{
				if (mode == LoadSceneMode.Single)
				{
					foreach (var go in Engine.objects.Where(g => g && g.transform.parent == null && g.scene.name != KeptScene).ToList())
						go.DestroyTree();
					loaded.Clear();
					Engine.currentScene = name;
				}
				loaded.Add(name);
				Console.WriteLine($"[Scene] {name} loaded" + (mode == LoadSceneMode.Additive ? " additively" : ""));
				Engine.Build(name, () => sceneLoaded?.Invoke(new Scene(name), mode));
			}
		}

		internal static void Reset()
		{
			loaded.Clear();
			pending.Clear();
			sceneLoaded = null;
		}
	}
}
