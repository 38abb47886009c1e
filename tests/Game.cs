// Drives the game through the host's command runner, as a player at the host would. Each Game is a fresh
// start of the app: the engine, the game and the host are loaded anew in their own load context, so no
// static state carries over, while the saved game (the PlayerPrefs file) does when it is passed on.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Loader;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class Game
{
	private readonly object runner;
	private readonly MethodInfo execute;
	public readonly List<string> Lines = new List<string>();
	public readonly string Prefs;

	public Game(string scene = null, string prefs = null, params (string, string)[] settings)
	{
		Prefs = prefs ?? Path.Combine(Path.GetTempPath(), "pet-" + Guid.NewGuid().ToString("N"), "prefs.txt");
		Environment.SetEnvironmentVariable("PET_PREFS", Prefs);
		Environment.SetEnvironmentVariable("PET_SEED", "7");
		foreach (var (key, value) in settings)
			Environment.SetEnvironmentVariable(key, value);
		Assembly host = new Context().LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, "Host.dll"));
		Type type = host.GetType("Host.CommandRunner");
		runner = Activator.CreateInstance(type, new Action<string>(Lines.Add));
		execute = type.GetMethod("Execute");
		type.GetMethod("Start").Invoke(runner, new object[] { scene });
		foreach (var (key, _) in settings)
			Environment.SetEnvironmentVariable(key, null);
	}

	// Runs the commands and returns what they printed, one line each.
	public string Run(params string[] commands)
	{
		int start = Lines.Count;
		foreach (string command in commands)
			execute.Invoke(runner, new object[] { command });
		return string.Join("\n", Lines.Skip(start));
	}

	private sealed class Context : AssemblyLoadContext
	{
		protected override Assembly Load(AssemblyName name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
			return name.Name is "Host" or "Game" or "UnityEngine" ? LoadFromAssemblyPath(path) : null;
		}
	}
}

public static class Saves
{
	// A saved game of a player past the tutorial, last played a moment ago, with the extra keys given.
	public static string AfterTutorial(params (string key, object value)[] entries)
	{
		string path = Path.Combine(Path.GetTempPath(), "pet-" + Guid.NewGuid().ToString("N"), "prefs.txt");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		var all = new List<(string key, object value)> { ("TutFinished", 1), ("LastDate", DateTime.Now.ToString()), ("LastActiveRoomID", 1), ("LightON", 1),
			("Happiness", 80), ("Hunger", 80), ("Fitness", 80), ("Sleepiness", 80), ("AllForLevel", "2_0_200") };
		all.AddRange(entries);
		File.WriteAllLines(path, all.Select(e => (e.value is int ? "int" : "string") + "\t" + e.key + "\t" + e.value));
		return path;
	}
}
