using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// the engine stand-in is one static scene: tests run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// A game loaded as the player loads it, driven through the player's own commands, with the game's private state at hand.
public sealed class Play : IDisposable
{
	public readonly string prefs;
	public game g;
	private readonly StringWriter output = new StringWriter();
	private readonly TextWriter console = Console.Out;

	/// <summary>
	/// A fresh prefs file per Play keeps saved state apart between tests; Dispose deletes it.
	/// </summary>
	public Play() : this(Path.Combine(Path.GetTempPath(), "derby-" + Guid.NewGuid().ToString("N") + ".txt")) { }

	private Play(string prefs_path)
	{
		prefs = prefs_path;
		Console.SetOut(output);
		// The same seed on every load, so random draws repeat across runs and restarts.
		Host.Seed(1);
		g = Scene.Load(prefs);
	}

	// saves, then starts the game again on the same PlayerPrefs, as the player does on its next run
	public void Restart()
	{
		// Saved first, so the new load reads what this run wrote.
		Host.SavePrefs();
		Host.Seed(1);
		g = Scene.Load(prefs);
	}

	public void Tap(float x, float y) => Command("tap " + x + " " + y);
	public void Key(string k) => Command("key " + k);
	public void Wait(float s) => Command("wait " + s);
	public string Show() => Program.Show();

	public void Command(string line)
	{
		Assert.True(Program.Command(line.Split(' ')), "cannot read: " + line);
	}

	// everything the game printed so far
	public string Output => output.ToString();

	/// <summary>
	/// GetField gives null for an unknown name, so a misspelt field throws NullReferenceException
	/// here.
	/// </summary>
	public T Get<T>(string field) => (T)Field(field).GetValue(g);
	public void Set(string field, object value) => Field(field).SetValue(g, value);
	public object Call(string method, params object[] args) =>
		typeof(game).GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(g, args);

	private static FieldInfo Field(string name) =>
		typeof(game).GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);

	public void Dispose()
	{
		Console.SetOut(console);
		File.Delete(prefs);
	}
}
