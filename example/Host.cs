using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Does the engine's part for the example: loads scene 0 and turns each typed command into taps,
/// touches, key and button presses, each followed by a second of game time.
/// </summary>
public static class Host
{
	public static void Start()
	{
		Scenes.Register();
		SceneManager.LoadScene(0);
		EngineLoop.Frame();
	}

	public static void Command(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		switch (words[0])
		{
			case "click":
				Click(arg);
				break;
			case "tap":
				Vector2 point = Numbers(arg);
				Input.TapMouse(new Vector3(point.x, point.y, 0));
				break;
			case "drag":
				Touches(Numbers(arg), false);
				break;
			case "pinch":
				Touches(new Vector2(Number(arg), 0), true);
				break;
			case "key":
				Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), arg));
				break;
			case "type":
				foreach (InputField field in UnityEngine.Object.FindObjectsOfType<InputField>())
					field.text = arg;
				break;
			case "wait":
				EngineLoop.Run(Number(arg));
				break;
			case "look":
				Look();
				return;
			default:
				Console.WriteLine("Commands: click NAME, tap X Y, drag DX DY, pinch D, key NAME, type TEXT, wait S, look");
				return;
		}
		EngineLoop.Run(1f);
	}

	/// <summary>
	/// Presses the shown, interactable button of that name.
	/// </summary>
	public static bool Click(string name)
	{
		foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			if (button.name == name && button.interactable)
			{
				button.onClick.Invoke();
				return true;
			}
		}
		Console.WriteLine("No button " + name + " to press");
		return false;
	}

	/// <summary>
	/// One finger held for a second while it moves by delta; or two fingers moving delta.x apart.
	/// </summary>
	static void Touches(Vector2 delta, bool pinch)
	{
		int frames = Mathf.RoundToInt(1f / EngineLoop.step);
		Vector2 step = delta / frames;
		Vector2 centre = new Vector2(Screen.width / 2, Screen.height / 2);
		Vector2 spread = new Vector2(100, 0);
		for (int i = 0; i <= frames; i++)
		{
			TouchPhase phase = i == 0 ? TouchPhase.Began : (i == frames ? TouchPhase.Ended : TouchPhase.Moved);
			Vector2 moved = i == 0 ? Vector2.zero : step;
			if (pinch)
			{
				spread += moved / 2;
				Input.SetTouches(Finger(centre - spread, -moved / 2, phase), Finger(centre + spread, moved / 2, phase));
			}
			else
			{
				centre += moved;
				Input.SetTouches(Finger(centre, moved, phase));
			}
			EngineLoop.Frame();
		}
		Input.SetTouches();
	}

	static Touch Finger(Vector2 position, Vector2 delta, TouchPhase phase)
	{
		return new Touch { position = position, deltaPosition = delta, phase = phase };
	}

	/// <summary>
	/// Prints the screen: the scene, each shown text and picture, and the buttons that can be pressed.
	/// </summary>
	public static void Look()
	{
		Console.WriteLine("Scene: " + SceneManager.GetActiveScene().name);
		foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>())
		{
			if (text.text.Length > 0)
				Console.WriteLine("  " + text.name + ": " + text.text.Replace("\n", " / "));
		}
		foreach (Image image in UnityEngine.Object.FindObjectsOfType<Image>())
		{
			if (image.sprite != null)
				Console.WriteLine("  " + image.name + ": [" + image.sprite.name + "]");
		}
		string buttons = string.Empty;
		foreach (Button button in UnityEngine.Object.FindObjectsOfType<Button>())
		{
			if (button.interactable)
				buttons += " " + button.name;
		}
		Console.WriteLine("  Buttons:" + buttons);
	}

	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	static Vector2 Numbers(string text)
	{
		string[] parts = text.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		return new Vector2(Number(parts[0]), Number(parts[1]));
	}
}
