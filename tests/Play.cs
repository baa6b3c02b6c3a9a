using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the example's scenes as a player would: a fresh launch, typed commands, and what the
/// screen shows.
/// </summary>
static class Play
{
	public static void Launch(bool clean = true)
	{
		Reset(clean);
		Host.Start();
	}

	/// <summary>
	/// Everything as before a launch: no objects, no Play Games state, the game's statics cleared.
	/// </summary>
	public static void Reset(bool clean = true)
	{
		EngineLoop.Reset();
		PlayGamesPlatform.Reset();
		PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "chess-tests", "playerprefs.json");
		if (clean)
			PlayerPrefs.DeleteAll();
		firstLoadingScript.allowLoading = true;
		GameConfig.instance = null;
		GameConfig.mHasInvitation = false;
		GameConfig.mAutoAccept = false;
		GameManager.instance = null;
		AdmobMIRETRA_Interstitial.shownCount = 0;
	}

	/// <summary>
	/// Launches and waits past the splash to the menu.
	/// </summary>
	public static void ToMenu(bool clean = true)
	{
		Launch(clean);
		Do("wait 3");
	}

	public static void Do(params string[] commands)
	{
		foreach (string command in commands)
			Host.Command(command);
		Xunit.Assert.Empty(EngineLoop.exceptions);
	}

	/// <summary>
	/// Taps the piece on the first square, then the second square, and waits for the move to end.
	/// </summary>
	public static void Move(int fromX, int fromY, int toX, int toY, int wait = 8)
	{
		Do("tap " + fromX + " " + fromY, "tap " + toX + " " + toY, "wait " + wait);
	}

	/// <summary>
	/// Opens a position from the menu the way a saved game is loaded: the computer plays black only
	/// when asked, so that a test can play both sides.
	/// </summary>
	public static void LoadGame(string fen, bool computerPlaysBlack = false)
	{
		ToMenu();
		bool white = fen.Contains(" w ");
		GameState state = new GameState { _FEN = fen, _moveNum = 1, _activePlayer = white ? 1 : -1, _activePlayerColor = white ? "W" : "B",
			_wi = PieceModel.BB, _bi = PieceModel.SK, _player2AI = computerPlaysBlack };
		MemoryStream stream = new MemoryStream();
		new BinaryFormatter().Serialize(stream, new SaveGameState(state, 1));
		PlayerPrefs.SetString("savedgame", Convert.ToBase64String(stream.ToArray()));
		Do("click Main_Single", "click Single_Loadsave");
	}

	/// <summary>
	/// What the commands print.
	/// </summary>
	public static string Output(params string[] commands)
	{
		TextWriter console = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try
		{
			Do(commands);
		}
		finally
		{
			Console.SetOut(console);
		}
		return output.ToString();
	}

	public static bool Shown(string name)
	{
		return GameObject.Find(name) != null;
	}

	public static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<Text>().text;
	}

	public static string Fen
	{
		get { return Text("FEN"); }
	}

	public static string Scene
	{
		get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; }
	}
}
