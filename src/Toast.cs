using UnityEngine;

/// <summary>
/// Short messages to the player. On this build the screen is the console.
/// </summary>
public class Toast
{
	public static void showText(string text)
	{
		System.Console.WriteLine("Toast: " + text);
	}

	public static void showTextDebug(string text)
	{
		Debug.Log("Toast (debug): " + text);
	}
}
