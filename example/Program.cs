// The start: Unity's part for the game's scripts on the engine stand-in. It loads the first scene,
// then reads the player's actions from standard input, one a line, until the input ends.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		Scenes.Register();
		Engine.Load("Menu");
		string line;
		while ((line = Console.ReadLine()) != null) Commands.Run(line);
	}
}
