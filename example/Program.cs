// Starts the game: builds the scene, starts the ranking server stand-in, runs frames and reads
// commands from standard input. An optional argument names the PlayerPrefs file.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		if (args.Length > 0) EngineHost.PlayerPrefsPath = args[0];
		RankingServer server = new RankingServer();
		server.Start();
		Property.ApiUrl = server.Url;
		Scene.Build();
		GameHost.Frame();
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!GameHost.Run(line)) break;
		}
		server.Stop();
	}
}
