using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Runs the scenes as the start does, with the output kept and saved data in a folder of its own.
public class Game : IDisposable
{
	protected StringWriter output = new StringWriter();

	public Game()
	{
		Application.persistentDataPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
		Console.SetOut(output);
		Time.timeScale = 1;
		Engine.scenes = new Action[] { Scenes.Menu, Scenes.Level };
	}

	public void Dispose()
	{
		if (Directory.Exists(Application.persistentDataPath))
			Directory.Delete(Application.persistentDataPath, true);
	}

	protected static void Load(int scene)
	{
		SceneManager.LoadScene(scene);
		Frames(1);
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	protected static GameObject O(string name) { return Engine.objects.Find(o => o.name == name); }
	protected static T C<T>(string name) where T : Component { return O(name).GetComponent<T>(); }

	protected static void Send(string name, string message, object arg = null)
	{
		O(name).SendMessage(message, arg);
		Engine.Frame();
	}
}
