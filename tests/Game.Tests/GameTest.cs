using System;
using System.IO;
using System.Xml;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the host does, on a new save folder, and reads what it printed.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// A new folder for each test instance, so saves never carry over between tests. Dispose
	/// deletes it.
	/// </summary>
	protected readonly string SaveFolder = Path.Combine(Path.GetTempPath(), "turret-test-" + Guid.NewGuid().ToString("N"));

	protected void Start()
	{
		Start(null);
	}

	// beforeBoot runs on the new world before "MainMenu" is loaded.
	protected void Start(Action beforeBoot)
	{
		// The world is reset before the save path is set and the scenes are registered.
		Engine.Reset();
		Engine.Output = null;
		Engine.PersistentDataPath = SaveFolder;
		// A fixed seed makes dice rolls, such as mystery pickups, repeat from run to run.
		UnityEngine.Random.InitState(1);
		Scenes.Register();
		if (beforeBoot != null)
		{
			beforeBoot();
		}
		Engine.LoadLevel("MainMenu");
	}

	// From the main menu through the store (clicking what is given on the powerup screen) into a
	// run, up to the countdown.
	protected void StartRun(params string[] powerupScreenClicks)
	{
		Start();
		// PlayButton opens the character screen. The first NextButton opens the weapons, and the
		// second opens the powerups.
		Run("wait 1", "click BonusDialog/OK", "click PlayButton", "click NextButton", "click NextButton", "wait 0.2");
		Run(powerupScreenClicks);
		Run("click PowerupScreen/PlayButton", "wait 0.5");
	}

	protected static T Find<T>() where T : UnityEngine.Object
	{
		return UnityEngine.Object.FindObjectOfType<T>();
	}

	protected static GameManager Game
	{
		get { return Find<GameManager>(); }
	}

	protected static string Text(string path)
	{
		return Commands.Find(path, false).GetComponent<UILabel>().text;
	}

	protected static void Run(params string[] commands)
	{
		foreach (string command in commands)
		{
			Commands.Execute(command);
		}
	}

	// Runs frames until done, for at most 100 seconds of them.
	protected static void Until(Func<bool> done)
	{
		// 3000 frames at 1/30 s each make the 100 seconds. The assert after the loop makes a
		// timeout fail the test instead of passing quietly.
		for (int frame = 0; frame < 3000 && !done(); frame++)
		{
			Engine.Step(Commands.FrameTime);
		}
		Assert.True(done());
	}

	protected static bool Printed(string line)
	{
		return Engine.Lines.Contains(line);
	}

	// A value saved in one of the game's files under the save folder's gameData/.
	protected string Saved(string file, string item, string key)
	{
		XmlDocument doc = new XmlDocument();
		doc.Load(Path.Combine(SaveFolder, "gameData", file + ".xml"));
		XmlNode node = doc.DocumentElement.SelectSingleNode(item + "/" + key);
		// Gives null when the item or key is missing.
		return node == null ? null : node.Attributes["value"].Value;
	}

	public void Dispose()
	{
		Engine.Reset();
		if (Directory.Exists(SaveFolder))
		{
			Directory.Delete(SaveFolder, true);
		}
	}
}
