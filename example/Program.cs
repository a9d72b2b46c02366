using System;
using System.IO;
using UnityEngine;

// Starts the game as Unity would: builds the first scene, "MainMenu", and runs frames. Then reads
// commands, one a line, from standard input or from the file given as the first argument.
// The save folder (Application.persistentDataPath) is TURRET_SAVE, or ./save.
public static class Program
{
	public static int Main(string[] args)
	{
		string save = Environment.GetEnvironmentVariable("TURRET_SAVE");
		Engine.PersistentDataPath = string.IsNullOrEmpty(save) ? Path.Combine(Environment.CurrentDirectory, "save") : save;
		Engine.RealTime = true;
		Scenes.Register();
		Engine.LoadLevel("MainMenu");
		TextReader input = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		string line;
		while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
		{
			if (!Commands.Execute(line))
			{
				break;
			}
		}
		Engine.Broadcast("OnApplicationQuit");
		return 0;
	}
}
