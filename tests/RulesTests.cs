/*
 * Checks the rules board and the chess engine against FEN positions. Setup builds a board, and
 * Apply plays one move string on it and checks the move text and the capture and castling flags it
 * reports. The theories then compare the final FEN, confirm that refused moves change nothing,
 * read the check and end-of-game flags, round-trip FEN, and confirm that engine replies are legal.
 */
using Chess.Model;
using UnityEngine;
using Valil.Chess.Engine;
using Xunit;

/// <summary>
/// The rules board as GameManager uses it, and the engine stand-in that AI asks for moves.
/// </summary>
public class RulesTests
{
	static Board Setup(string fen)
	{
		// A null FEN means the standard starting position.
		if (fen != null) {
			return Board.fromFEN(fen);
		}
		Board board = new Board();
		board.InitializeForStartGame();
		return board;
	}

	// A move is "E2-E4", "E2xD3" when it must capture, "E1-G1O" when it castles, and ends in
	// "=N" when the pawn is first promoted, as GameManager does.
	static MovementResult Apply(Board board, string move)
	{
		// A promotion is set on the pawn before it moves, at its zero-based source square:
		// "A7xB8=N" gives (0, 6) and 'n', since move[6] is the letter after '='.
		if (move.Contains("=")) {
			board.promote(new Vector2(move[0] - 'A', move[1] - '1'), char.ToLower(move[6]));
		}
		// Columns go in as letters and rows as numbers, so "E2-E4" becomes ('E', 2, 'E', 4).
		MovementResult result = board.MovePiece(move[0], move[1] - '0', move[3], move[4] - '0');
		if (result.IsSuccess) {
			// The reported move drops the 'x' and any suffix: "E5xF6" must come back as "E5-F6".
			Assert.Equal(move[0] + "" + move[1] + "-" + move[3] + move[4], result.Move);
			// Ate must match the 'x' exactly, so a capture written with '-' fails as well.
			Assert.Equal(move[2] == 'x', result.Ate);
			Assert.Equal(move.EndsWith("O"), result.isCastling);
		}
		return result;
	}

	[Theory]
	[InlineData(null, "E2-E4 D7-D5 E4-E5 F7-F5 E5xF6", "rnbqkbnr/ppp1p1pp/5P2/3p4/8/8/PPPP1PPP/RNBQKBNR b KQkq - 0 3")]
	[InlineData(null, "G1-F3 B8-C6 F3-G1", "r1bqkbnr/pppppppp/2n5/8/8/8/PPPPPPPP/RNBQKBNR b KQkq - 3 2")]
	[InlineData("r3k2r/8/8/8/8/8/8/R3K2R w KQkq - 0 1", "E1-G1O E8-C8O", "2kr3r/8/8/8/8/8/8/R4RK1 w - - 2 2")]
	[InlineData("r2bk2r/8/8/8/8/8/8/R3K2R w KQkq - 0 1", "A1xA8 H8-H7", "R2bk3/7r/8/8/8/8/8/4K2R w K - 1 2")]
	[InlineData("8/8/8/8/8/8/7k/4K3 b - - 0 1", "H2-G1", "8/8/8/8/8/8/8/4K1k1 w - - 1 2")]
	[InlineData("1n6/P1P1P1P1/8/8/8/7k/8/K7 w - - 0 1", "A7xB8=N H3-H4 C7-C8=R H4-H3 E7-E8=B H3-H4 G7-G8=Q", "1NR1B1Q1/8/8/8/7k/8/8/K7 b - - 0 4")]
	public void LegalMovesGiveThePosition(string fen, string moves, string expected)
	{
		Board board = Setup(fen);
		foreach (string move in moves.Split(' ')) {
			MovementResult result = Apply(board, move);
			// The first move that is refused stops the test and shows the board's reason.
			Assert.True(result.IsSuccess, move + ": " + result.Description);
		}
		Assert.Equal(expected, board.toFEN());
	}

	[Theory]
	[InlineData(null, "E7-E5")]
	[InlineData(null, "B1-D2")]
	[InlineData(null, "A1-A3")]
	[InlineData(null, "E2-E5")]
	[InlineData("4k3/4r3/8/8/8/8/4B3/4K3 w - - 0 1", "E2-D3")]
	[InlineData("4k3/3p4/8/4P3/8/8/8/4K3 b - - 0 1", "D7-D5 E1-E2 E8-E7 E5-D6")]
	[InlineData("r3k2r/8/8/8/8/8/8/R3K2R w Qkq - 0 1", "E1-G1")]
	[InlineData("4k3/8/8/8/8/8/8/R3K3 w KQ - 0 1", "E1-G1")]
	[InlineData("4k3/8/8/8/8/8/8/RN2K3 w Q - 0 1", "E1-C1")]
	[InlineData("4k3/4r3/8/8/8/8/8/4K2R w K - 0 1", "E1-G1")]
	[InlineData("4k3/5r2/8/8/8/8/8/4K2R w K - 0 1", "E1-G1")]
	[InlineData("4k3/6r1/8/8/8/8/8/4K2R w K - 0 1", "E1-G1")]
	public void IllegalMoveIsRefusedAndChangesNothing(string fen, string moves)
	{
		Board board = Setup(fen);
		string[] list = moves.Split(' ');
		// Every move but the last sets up the position and must succeed. Only the last move is
		// expected to be refused.
		for (int i = 0; i < list.Length - 1; i++) {
			Assert.True(Apply(board, list[i]).IsSuccess, list[i]);
		}
		// The FEN is taken beforehand so the check covers counters and castling rights as well as
		// pieces.
		string before = board.toFEN();
		string last = list[list.Length - 1];
		MovementResult result = Apply(board, last);
		Assert.False(result.IsSuccess);
		Assert.False(string.IsNullOrEmpty(result.Description));
		Assert.Equal(before, board.toFEN());
	}

	[Theory]
	[InlineData("4k3/8/8/8/8/8/8/4K2r w - - 0 1", true, false, EndGame.Playing)]
	[InlineData("rnb1kbnr/pppp1ppp/8/4p3/6Pq/5P2/PPPPP2P/RNBQKBNR w KQkq - 1 3", true, true, EndGame.BlackWin)]
	[InlineData("R5k1/5ppp/8/8/8/8/8/6K1 b - - 1 1", true, true, EndGame.WhiteWin)]
	[InlineData("7k/5Q2/6K1/8/8/8/8/8 b - - 0 1", false, true, EndGame.DrawGame)]
	public void CheckMateAndStalemate(string fen, bool check, bool noMove, EndGame end)
	{
		Board board = Board.fromFEN(fen);
		Assert.Equal(check, board.kingInCheck);
		// checkMate is true for stalemate too, as in the DrawGame case, where the king is not in
		// check.
		Assert.Equal(noMove, board.checkMate);
		Assert.Equal(end, board.endGameInfo);
	}

	[Fact]
	public void FenRoundTripKeepsCastlingAndEnPassant()
	{
		string fen = "r3k2r/pp3ppp/8/2pP4/8/8/PPP2PPP/R3K2R w Kq c6 0 12";
		// Writing and reading the FEN again shows that the castling and en-passant fields survive
		// the round trip. The last assert shows that MovePieceTest leaves the board as it was.
		Board board = Board.fromFEN(Board.fromFEN(fen).toFEN());
		Assert.True(board.MovePieceTest('D', 5, 'C', 6).Ate);
		Assert.True(board.MovePieceTest('E', 1, 'G', 1).isCastling);
		Assert.False(board.MovePieceTest('E', 1, 'C', 1).IsSuccess);
		Assert.Equal(fen, board.toFEN());
	}

	[Theory]
	[InlineData("4k3/8/8/3q4/8/8/3R4/4K3 w - - 0 1", 3, "d2d5")]
	[InlineData("6k1/5ppp/8/8/8/8/8/R5K1 w - - 0 1", 2, "a1a8")]
	[InlineData("4k3/8/8/8/3Q4/8/3r4/4K3 b - - 0 1", 2, "d2d4")]
	[InlineData("rnbqkbnr/pppppppp/8/8/8/8/PPPPPPPP/RNBQKBNR w KQkq - 0 1", 3, null)]
	public void EngineAnswersWithALegalMove(string fen, int depth, string expected)
	{
		// The engine answers in lowercase, like "d2d5". The move is made uppercase and tried on a
		// fresh board; a null expected value checks legality only.
		string move = new ChessEngine(true).GetNextMove(fen, null, depth);
		Assert.True(Board.fromFEN(fen).MovePieceTest(char.ToUpper(move[0]), move[1] - '0', char.ToUpper(move[2]), move[3] - '0').IsSuccess);
		if (expected != null) {
			Assert.Equal(expected, move);
		}
	}
}
