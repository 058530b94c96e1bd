// The start: plays the engine's part. It builds the objects of each scene the scripts load, runs
// the frames and turns typed lines into the player's touches, keys and button presses.
using System;
using UnityEngine.StandIn;

public static class Program
{
	public static int Main(string[] args)
	{
		Host.Start();
		string line;
		while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
			if (!Host.Command(line)) break;
		Engine.ApplicationQuit();
		return 0;
	}
}
