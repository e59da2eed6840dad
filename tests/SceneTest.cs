using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test builds its scene afresh through the scene player's commands, then reads the game's
// objects.
public abstract class SceneTest : IDisposable
{
	protected readonly StringWriter Out = new StringWriter();
	readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");

	protected SceneTest()
	{
		Host.PrefsFile = prefs;
		ScenePlayer.Begin(Out);
	}

	public void Dispose() { File.Delete(prefs); }

	// A new, empty scene; saved preferences stay.
	protected void Restart() { ScenePlayer.Begin(Out); }

	protected void Do(string lines) { ScenePlayer.Execute(lines.Split('\n'), Out); }

	protected static GameObject Obj(string name) { return GameObject.Find(name); }
	protected static T Get<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }
	protected static Vector3 Pos(string name) { return GameObject.Find(name).transform.position; }

	// A field of a script, at any access level.
	protected static object Field(object owner, string name)
	{
		return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).GetValue(owner);
	}

	protected string[] Lines { get { return Out.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries); } }
	protected bool Printed(string line) { return Array.IndexOf(Lines, line) >= 0; }

	protected static void Near(float expected, float actual, float tolerance = 0.001f)
	{
		Assert.True(Math.Abs(expected - actual) <= tolerance, "expected " + expected + ", got " + actual);
	}

	// The repository's file at a path from its root.
	protected static string RepoFile(string path)
	{
		for (var d = new DirectoryInfo(AppContext.BaseDirectory); d != null; d = d.Parent)
			if (File.Exists(Path.Combine(d.FullName, path))) return Path.Combine(d.FullName, path);
		throw new FileNotFoundException(path);
	}
}
