using System;
using UnityEngine;

/// <summary>
/// Starts the game and plays the commands read from standard input, one a line, until the input
/// ends or the game quits.
/// </summary>
public class Program
{
	public static void Main()
	{
		Host.Start();
		string line;
		while (!Application.quitRequested && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			if (Console.IsInputRedirected)
				Console.WriteLine("> " + line);
			Host.Command(line);
		}
	}
}
