/*
 * Plays games through the scripted host and checks the result, mostly by the FEN that Play.Fen
 * reports and by which PieceController stands on a square. Squares are zero-based file and rank,
 * so Move(4, 1, 4, 3) is e2 to e4, as the FEN expected after it shows. Games start from the menu
 * with NewGame or a Two_Player click script, or from a set position with Play.LoadGame.
 */
using System.Linq;
using Chess.Model;
using UnityEngine;
using Xunit;

/// <summary>
/// Jobs 4 to 11, 14 and 15: choosing sets and playing on the board.
/// </summary>
public class GameTests
{
	/// <summary>
	/// The standard start; tests compare against it to show that no move was made.
	/// </summary>
	const string Start = "rnbqkbnr/pppppppp/8/8/8/8/PPPPPPPP/RNBQKBNR w KQkq - 0 1";

	static GameManager Gm
	{
		get { return GameManager.instance; }
	}

	/// <summary>
	/// Adds no wait after Select, unlike the other starts in this file.
	/// </summary>
	static void NewGame(string level)
	{
		Play.ToMenu();
		Play.Do("click Main_Single", "click " + level, "click Select");
	}

	[Fact]
	public void CarouselWrapsAndSelectChoosesTheSets()
	{
		Play.ToMenu();
		Play.Do("click Main_Single", "click Single_Easy");
		// The carousel opens on BB, back wraps to GR, and the two nexts from GR land on DW, as the
		// wi assert after Select shows.
		Assert.Equal("BB", GameObject.Find("CurrentSet").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Play.Do("click backClick");
		Assert.Equal("GR", GameObject.Find("CurrentSet").GetComponent<UnityEngine.UI.Image>().sprite.name);
		Play.Do("click nextClick", "click nextClick", "click Select", "wait 1");
		Assert.Equal(PieceModel.DW, Gm.wi);
		// bi only has to differ from OO here; its exact value is not fixed.
		Assert.NotEqual(PieceModel.OO, Gm.bi);
		Assert.False(Play.Shown("PieceSelection"));

		Play.ToMenu();
		Play.Do("click Two_Player", "click Select");
		// In two-player mode the first Select takes BB, then one next gives DW for the second
		// Select, so wi is BB and bi is DW.
		Assert.Contains("P l a ye r 2", Play.Text("SelectTitle"));
		Play.Do("click nextClick", "click Select", "wait 1");
		Assert.Equal(PieceModel.BB, Gm.wi);
		Assert.Equal(PieceModel.DW, Gm.bi);
	}

	[Theory]
	[InlineData("Single_Easy", 1)]
	[InlineData("Single_Moderate", 2)]
	[InlineData("Single_Hard", 3)]
	public void ASelectedPieceLightsItsSquaresAndTheComputerAnswersItsMove(string level, int depth)
	{
		NewGame(level);
		Assert.Equal(Start, Play.Fen);
		Play.Do("tap 4 1");
		// Tapping e2 lights e3 and e4, the pawn's two legal steps, while e5 and d3 stay dark.
		Assert.True(Gm.cuCon.isHighlighted(4, 2) && Gm.cuCon.isHighlighted(4, 3));
		Assert.False(Gm.cuCon.isHighlighted(4, 4) || Gm.cuCon.isHighlighted(3, 2));
		Play.Do("tap 4 3", "wait 12");
		// deep must match the depth mapped to the level: Easy 1, Moderate 2, Hard 3.
		Assert.Equal(depth, Gm.gameAI.deep);
		// After the reply it is white's turn again with castling rights intact and full-move 2,
		// whatever move the computer chose.
		Assert.Matches(" w KQkq \\S+ \\d+ 2$", Play.Fen);
		Assert.Equal('P', PieceController.getPiece(4, 3).pieceChar);
		Assert.True(Gm.allowSelect);
		Assert.DoesNotContain(Gm.cuCon.cubeList.Cast<GameObject>(), cube => cube.layer == 10);
	}

	[Fact]
	public void TwoPlayersTakeTurnsAndTapsOutOfTurnDoNothing()
	{
		Play.ToMenu();
		Play.Do("click Two_Player", "click Select", "click Select", "wait 1");
		// It is white's turn, so tapping a black pawn and a square does nothing and gameState
		// stays 0.
		Play.Do("tap 4 6", "tap 4 4");
		Assert.Equal(0, Gm.gameState);
		Play.Move(4, 1, 4, 3);
		Play.Move(4, 6, 4, 4);
		// e4 then e5 leave e6 as the en-passant square and white to move in full-move 2.
		Assert.Equal("rnbqkbnr/pppp1ppp/8/4p3/4P3/8/PPPP1PPP/RNBQKBNR w KQkq e6 0 2", Play.Fen);
	}

	[Fact]
	public void TheComputersPiecesCannotBeTapped()
	{
		NewGame("Single_Easy");
		// The computer's pawn cannot be picked, but e2 can (gameState 1); e5 is not a legal target
		// for it, so the FEN stays at the start.
		Play.Do("tap 4 6");
		Assert.Equal(0, Gm.gameState);
		Play.Do("tap 4 1", "tap 4 4");
		Assert.Equal(Start, Play.Fen);
		Assert.Equal(1, Gm.gameState);
	}

	[Fact]
	public void CastlingOnBothSidesMovesTheRooksInTheScene()
	{
		// White castles king side (e1 to g1) and black queen side (e8 to c8); the loop checks that
		// f1, g1, d8 and c8 each hold a piece in the scene, board rank being world z.
		Play.LoadGame("r3k2r/8/8/8/8/8/8/R3K2R w KQkq - 0 1");
		Play.Move(4, 0, 6, 0);
		Play.Move(4, 7, 2, 7);
		Assert.Equal("2kr3r/8/8/8/8/8/8/R4RK1 w - - 2 2", Play.Fen);
		foreach (Vector2 square in new[] { new Vector2(5, 0), new Vector2(6, 0), new Vector2(3, 7), new Vector2(2, 7) })
		{
			PieceController piece = PieceController.getPiece(square);
			Assert.Equal(square.x, Mathf.RoundToInt(piece.transform.position.x));
			Assert.Equal(square.y, Mathf.RoundToInt(piece.transform.position.z));
		}
	}

	[Fact]
	public void EnPassantRemovesThePassedPawnFromTheScene()
	{
		// e2-e4 passes the d4 pawn, which takes en passant on e3; the e4 pawn must go, leaving two
		// kings and the black pawn.
		Play.LoadGame("4k3/8/8/8/3p4/8/4P3/4K3 w - - 0 1");
		Play.Move(4, 1, 4, 3);
		Play.Move(3, 3, 4, 2);
		Assert.Equal("4k3/8/8/8/8/4p3/8/4K3 w - - 0 2", Play.Fen);
		Assert.Null(PieceController.getPiece(4, 3));
		Assert.Equal(3, Object.FindObjectsOfType<PieceController>().Length);
	}

	[Theory]
	[InlineData("promoteQueen", 'Q')]
	[InlineData("promoteKnight", 'N')]
	[InlineData("promoteRook", 'R')]
	[InlineData("promoteBishop", 'B')]
	public void ACapturePromotesToTheChosenPiece(string button, char piece)
	{
		// The a7 pawn takes the rook on b8, which opens the promotion buttons; afterwards b8 holds
		// the chosen piece and only three pieces remain.
		Play.LoadGame("1r2k3/P7/8/8/8/8/8/4K3 w - - 0 1");
		Play.Do("tap 0 6", "tap 1 7");
		Assert.True(Play.Shown("PromoteButtons"));
		Play.Do("click " + button, "wait 8");
		Assert.StartsWith("1" + piece + "2k3/8/", Play.Fen);
		Assert.Equal(piece, PieceController.getPiece(1, 7).pieceChar);
		Assert.Equal(3, Object.FindObjectsOfType<PieceController>().Length);
	}

	[Fact]
	public void CheckShowsTheIndicatorAndMateEndsTheGame()
	{
		Play.ToMenu();
		Play.Do("click Two_Player", "click Select", "click Select", "wait 1");
		// f3, e5, g4, Qh4 is mate in three full moves, so black wins and selection stops.
		Play.Move(5, 1, 5, 2);
		Play.Move(4, 6, 4, 4);
		Play.Move(6, 1, 6, 3);
		Play.Move(3, 7, 7, 3);
		Assert.True(Play.Shown("GameOverPanel"));
		Assert.Equal("B l a c k  W i n", Play.Text("Result"));
		Assert.StartsWith("t o t a l  m o v e : 3", Play.Text("Summary"));
		Assert.False(Gm.allowSelect);
		Play.Do("click OnOkClick", "wait 1");
		Assert.Equal("Menu", Play.Scene);

		Play.ToMenu();
		Play.Do("click Two_Player", "click Select", "click Select", "wait 1");
		// e4, f6, Qh5 gives check, and g6 blocks it, which hides the indicator.
		Play.Move(4, 1, 4, 3);
		Play.Move(5, 6, 5, 5);
		Play.Move(3, 0, 7, 4);
		Assert.True(Play.Shown("CheckIndicator"));
		Play.Move(6, 6, 6, 5);
		Assert.False(Play.Shown("CheckIndicator"));
	}

	[Theory]
	[InlineData("6k1/5ppp/8/8/8/8/8/R5K1 w - - 0 1", 0, 0, 0, 7, "V i c t o r y")]
	[InlineData("k7/8/1K6/8/8/8/8/2Q5 w - - 0 1", 2, 0, 2, 6, "D r a w")]
	public void TheGameOverPanelNamesTheResultForThePlayerAgainstTheComputer(string fen, int fromX, int fromY, int toX, int toY, string title)
	{
		// Ra1-a8 mates behind the pawns (Victory); Qc1-c7 leaves the a8 king no move and not in
		// check (Draw).
		Play.LoadGame(fen, true);
		Play.Move(fromX, fromY, toX, toY);
		Assert.Equal(title, Play.Text("Result"));
	}

	[Fact]
	public void ThreeRepeatedMovePairsDraw()
	{
		Play.ToMenu();
		Play.Do("click Two_Player", "click Select", "click Select", "wait 1");
		// Knights go g1-f3 and g8-f6, then back, four times; no game end may come before the last
		// pair, and after it g_result is DrawGame.
		for (int pair = 0; pair < 4; pair++)
		{
			Assert.False(Play.Shown("GameOverPanel"));
			bool away = pair % 2 == 0;
			Play.Move(away ? 6 : 5, away ? 0 : 2, away ? 5 : 6, away ? 2 : 0, 5);
			Play.Move(away ? 6 : 5, away ? 7 : 5, away ? 5 : 6, away ? 5 : 7, 5);
		}
		Assert.Equal(EndGame.DrawGame, Gm.g_result);
		Assert.Equal("D r a w", Play.Text("Result"));
	}

	[Fact]
	public void UndoReturnsToThePlayersTurnButNotWhileTheComputerThinks()
	{
		NewGame("Single_Easy");
		Play.Do("tap 4 1", "tap 4 3");
		// 0.9 lets the computer start but not finish: it is still black's turn, and undo clicked
		// now must leave e4 in place.
		EngineLoop.Run(0.9f);
		Assert.Contains(" b ", Play.Fen);
		Host.Click("undoMove");
		Assert.NotNull(PieceController.getPiece(4, 3));
		Play.Do("wait 10");
		Assert.Matches(" w KQkq \\S+ \\d+ 2$", Play.Fen);
		// Once the reply is in, undo takes back both moves, to the start position.
		Play.Do("click undoMove", "wait 1");
		Assert.Equal(Start, Play.Fen);
		Assert.Equal('P', PieceController.getPiece(4, 1).pieceChar);
		Assert.Null(PieceController.getPiece(4, 3));
		Assert.True(Gm.allowSelect);
	}

	[Fact]
	public void ASavedGameLoadsFromTheMenuAndPlaysOn()
	{
		NewGame("Single_Moderate");
		Play.Move(3, 1, 3, 3, 12);
		Play.Do("click saveCurrentGame", "click QUIT_BUTTON");
		// The FEN is read after saving and before Quit_Yes leaves the scene, then compared with
		// the loaded game.
		string saved = Gm.fenString;
		Play.Do("click Quit_Yes");
		Assert.Equal("Menu", Play.Scene);
		Play.Do("click Main_Single", "click Single_Loadsave", "wait 1");
		Assert.Equal("MainSave", Play.Scene);
		Assert.Equal(saved, Play.Fen);
		// The load also restores the level the saved game was played at.
		Assert.Equal(AILevel.Moderate, GameConfig.instance.aiLevel);
		Play.Move(2, 1, 2, 3, 12);
		// Full-move 3 shows that play went on after the load.
		Assert.Matches(" w \\S+ \\S+ \\d+ 3$", Play.Fen);
	}

	[Fact]
	public void TheQuitDialogStaysOnNoAndLeavesOnYes()
	{
		NewGame("Single_Easy");
		Play.Do("click QUIT_BUTTON");
		Assert.True(Play.Shown("QuitPanel"));
		Play.Do("click Quit_No");
		Assert.False(Play.Shown("QuitPanel"));
		Assert.Equal("Main", Play.Scene);
		Play.Do("click QUIT_BUTTON", "click Quit_Yes");
		Assert.Equal("Menu", Play.Scene);
		// Leaving the game counts one interstitial; the ActiveAI test below expects none.
		Assert.Equal(1, AdmobMIRETRA_Interstitial.shownCount);
	}

	[Fact]
	public void WithActiveAiTheComputerPlaysBothSidesAndShowsNoAd()
	{
		Play.ToMenu();
		// ActiveAI is set before the game starts; more than two moves then happen with no tap at
		// all.
		PlayerPrefs.SetInt("ActiveAI", 1);
		Play.Do("click Main_Single", "click Single_Easy", "click Select", "wait 30");
		Assert.True(Gm.moveNum > 2);
		Play.Do("click QUIT_BUTTON", "click Quit_Yes");
		Assert.Equal(0, AdmobMIRETRA_Interstitial.shownCount);
	}

	[Fact]
	public void TheDPadCursorSelectsAndMovesWithTheKeys()
	{
		NewGame("Single_Easy");
		// From the asserts the cursor starts on e2: Return picks the pawn, two UpArrows move the
		// cursor to e4 and Return plays there, after which the computer answers.
		Play.Do("key Return", "key UpArrow", "key UpArrow", "key Return", "wait 10");
		Assert.Equal('P', PieceController.getPiece(4, 3).pieceChar);
		Assert.Contains(" w ", Play.Fen);
	}
}
