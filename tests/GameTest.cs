using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the example host does, on fresh saved data, and reads what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
	readonly StringWriter output = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "game-tests");
		Application.systemLanguage = SystemLanguage.English;
		UnityPurchasing.paid = false;
		GarvoTroCurrentcyAdSingle.NoFill = false;
		Restart(false);
	}

	/// <summary>
	/// Everything destroyed and started again; the saved data stays only when asked.
	/// </summary>
	protected void Restart(bool keepData = true)
	{
		Engine.Reset(!keepData);
		foreach (var field in typeof(GarvoTroAdverManager).GetFields(BindingFlags.Public | BindingFlags.Static))
		{
			field.SetValue(null, null);
		}
		Console.SetOut(output);
		Program.Start();
	}

	protected string Output => output.ToString();

	/// <summary>The output from here on.</summary>
	protected string Since(int position) => output.ToString().Substring(position);

	protected int Mark => output.ToString().Length;

	protected void Run(params string[] commands)
	{
		foreach (var command in commands)
		{
			Program.Command(command);
		}
	}

	protected static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();

	protected static AdManager Ads => AdManager.Instance;

	protected static int Count(string text, string part) => text.Split(part).Length - 1;

	/// <summary>Saves progress: the given number of stages cleared, the next one open.</summary>
	protected void Progress(int cleared)
	{
		var states = new StageState[cleared + 1];
		Array.Fill(states, StageState.Cleared);
		states[cleared] = StageState.Opened;
		LocalCacheManager.Save(Const.RadishGameDataTag, states);
		Restart();
	}

	public void Dispose()
	{
		Console.SetOut(console);
	}
}
