/*
 * The start: does Unity's part for the game's scripts. It registers a builder for every scene that
 * Application.LoadLevel names, loads the menu (menu_mishkas), where Main starts the game, and then
 * reads typed commands from standard input, one a line, running frames between them.
 * Progress is kept in a prefs file (first argument, default game.prefs), so a second run goes on
 * where the first stopped.
 */
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		EngineHost.UsePrefsFile(args.Length > 0 ? args[0] : "game.prefs");
		Scenes.RegisterAll();
		EngineHost.LoadScene("menu_mishkas");
		EngineHost.Step();
		Commands.Run(Console.In, Console.Out);
	}
}
