using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using GooglePlayGames;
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
			case "opponent":
				Opponent(arg);
				break;
			case "look":
				Look();
				return;
			default:
				Console.WriteLine("Commands: click NAME, tap X Y, drag DX DY, pinch D, key NAME, type TEXT, wait S, look, opponent ...");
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
	/// The other player of an online game, through the Play Games stand-in: join NAME, invite NAME,
	/// leave, or one of its messages: random N, select SET, move E7-E5 SECONDS, promote PIECE,
	/// chat TEXT, resign, ack.
	/// </summary>
	static void Opponent(string line)
	{
		string[] words = line.Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		List<byte> message = new List<byte>();
		switch (words[0])
		{
			case "join":
				PlayGamesPlatform.Instance.RealTime.OpponentJoins(arg);
				return;
			case "invite":
				PlayGamesPlatform.Instance.RealTime.DeliverInvitation(arg, false);
				return;
			case "leave":
				PlayGamesPlatform.Instance.RealTime.OpponentLeaves();
				return;
			case "random":
				message.Add((byte)'R');
				message.AddRange(BitConverter.GetBytes(int.Parse(arg)));
				break;
			case "select":
				message.Add((byte)'S');
				message.AddRange(BitConverter.GetBytes((int)Enum.Parse(typeof(PieceModel), arg)));
				break;
			case "move":
				message.Add((byte)'M');
				message.AddRange(Encoding.ASCII.GetBytes(arg.Substring(0, 5)));
				message.AddRange(BitConverter.GetBytes(int.Parse(arg.Substring(6))));
				break;
			case "promote":
				message.Add((byte)'P');
				message.AddRange(BitConverter.GetBytes((int)Enum.Parse(typeof(ChessPieceType), arg)));
				break;
			case "chat":
				message.Add((byte)'C');
				message.AddRange(Encoding.UTF8.GetBytes(arg));
				break;
			case "resign":
				message.Add((byte)'Q');
				break;
			case "ack":
				message.Add((byte)'A');
				break;
		}
		PlayGamesPlatform.Instance.RealTime.OpponentSends(message.ToArray());
	}

	/// <summary>
	/// Prints the screen: the scene, each shown text and picture, the cameras, the lit squares, the
	/// D-pad cursor and the buttons that can be pressed.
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
		foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<Camera>())
		{
			Vector3 at = camera.transform.position;
			Console.WriteLine(string.Format(CultureInfo.InvariantCulture, "  {0}: at ({1:0.0}, {2:0.0}, {3:0.0}){4}", camera.name, at.x, at.y, at.z,
				camera.orthographic ? ", top-down" : string.Empty));
		}
		foreach (CubeController board in UnityEngine.Object.FindObjectsOfType<CubeController>())
		{
			List<string> lit = new List<string>();
			for (int x = 0; x < 8; x++)
			{
				for (int y = 0; y < 8; y++)
				{
					if (board.isHighlighted(x, y))
						lit.Add(x + " " + y);
				}
			}
			if (lit.Count > 0)
				Console.WriteLine("  Lit: " + string.Join(", ", lit));
		}
		GameObject cursor = GameObject.Find("DPadCursor");
		if (cursor != null)
			Console.WriteLine("  DPadCursor: square " + cursor.transform.position.x + " " + cursor.transform.position.z);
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
