using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Chess.Model.Pieces;
using UnityEngine;

namespace Chess.Model
{
	/// <summary>
	/// The rules board. A square is (x, y) from 0: x the file, y the rank; _pieces is indexed
	/// [y, x], null where empty. Check, mate and the end of the game are worked out from the
	/// position when read.
	/// </summary>
	public class Board
	{
		public Piece[,] _pieces = new Piece[8, 8];

		internal ChessColor turn = ChessColor.White;
		private CastlingStatus castling = new CastlingStatus();
		private int epX = -1, epY, halfMoves, fullMoves = 1;
		// The square that promote() has just changed: its next move is judged as the pawn's.
		private int promotedX = -1, promotedY;

		// The side to move is in check.
		public bool kingInCheck
		{
			get { return inCheck(turn); }
		}

		// The side to move has no legal move: mate or stalemate.
		public bool checkMate
		{
			get { return !moves().Any(); }
		}

		public EndGame endGameInfo
		{
			get {
				if (!checkMate) {
					return EndGame.Playing;
				}
				if (!kingInCheck) {
					return EndGame.DrawGame;
				}
				return turn == ChessColor.White ? EndGame.BlackWin : EndGame.WhiteWin;
			}
		}

		public void InitializeForStartGame()
		{
			load("rnbqkbnr/pppppppp/8/8/8/8/PPPPPPPP/RNBQKBNR w KQkq - 0 1");
		}

		public static Board fromFEN(string fen)
		{
			Board board = new Board();
			board.load(fen);
			return board;
		}

		public string toFEN()
		{
			StringBuilder fen = new StringBuilder();
			for (int y = 7; y >= 0; y--) {
				int empty = 0;
				for (int x = 0; x < 8; x++) {
					Piece p = _pieces[y, x];
					if (p == null) {
						empty++;
						continue;
					}
					if (empty > 0) {
						fen.Append(empty);
					}
					empty = 0;
					fen.Append(p.Color == ChessColor.White ? char.ToUpper(p.pieceChar) : p.pieceChar);
				}
				if (empty > 0) {
					fen.Append(empty);
				}
				fen.Append(y > 0 ? "/" : turn == ChessColor.White ? " w " : " b ");
			}
			fen.Append(castling.getCastlingStatus()).Append(' ');
			fen.Append(epX < 0 ? "-" : "" + (char)('a' + epX) + (epY + 1));
			return fen.Append(' ').Append(halfMoves).Append(' ').Append(fullMoves).ToString();
		}

		/// <summary>
		/// Replaces the piece on the square (x file, y rank) by the piece of that letter, in the
		/// same colour. The next move from that square is judged as the pawn's move.
		/// </summary>
		public void promote(Vector2 square, char pieceChar)
		{
			promotedX = (int)square.x;
			promotedY = (int)square.y;
			bool white = _pieces[promotedY, promotedX].Color == ChessColor.White;
			_pieces[promotedY, promotedX] = create(white ? char.ToUpper(pieceChar) : char.ToLower(pieceChar));
		}

		public MovementResult MovePiece(char startCol, int startRow, char endCol, int endRow)
		{
			MovementResult result = MovePieceTest(startCol, startRow, endCol, endRow);
			if (result.IsSuccess) {
				move(char.ToUpper(startCol) - 'A', startRow - 1, char.ToUpper(endCol) - 'A', endRow - 1);
			}
			return result;
		}

		// Judges the move without making it.
		public MovementResult MovePieceTest(char startCol, int startRow, char endCol, int endRow)
		{
			MovementResult result = new MovementResult();
			result.Move = "" + startCol + startRow + "-" + endCol + endRow;
			string fault = judge(char.ToUpper(startCol) - 'A', startRow - 1, char.ToUpper(endCol) - 'A', endRow - 1, result);
			if (fault != null) {
				result.IsSuccess = false;
				result.Description = fault;
			}
			return result;
		}

		// The legal moves of the side to move, each as start + 64 * end, a square being x + 8 * y.
		internal IEnumerable<int> moves()
		{
			for (int s = 0; s < 64; s++) {
				Piece p = _pieces[s >> 3, s & 7];
				if (p == null || p.Color != turn) {
					continue;
				}
				for (int e = 0; e < 64; e++) {
					if (judge(s & 7, s >> 3, e & 7, e >> 3, null) == null) {
						yield return s + 64 * e;
					}
				}
			}
		}

		internal Board copy()
		{
			Board board = (Board)MemberwiseClone();
			board._pieces = (Piece[,])_pieces.Clone();
			board.castling = CastlingStatus.createCastlingStatus(castling.getCastlingStatus());
			return board;
		}

		private void load(string fen)
		{
			string[] f = fen.Split(' ');
			_pieces = new Piece[8, 8];
			int x = 0, y = 7;
			foreach (char c in f[0]) {
				if (c == '/') {
					x = 0;
					y--;
				} else if (char.IsDigit(c)) {
					x += c - '0';
				} else {
					_pieces[y, x++] = create(c);
				}
			}
			turn = f[1] == "b" ? ChessColor.Black : ChessColor.White;
			castling = CastlingStatus.createCastlingStatus(f[2]);
			epX = f[3] == "-" ? -1 : f[3][0] - 'a';
			epY = f[3] == "-" ? 0 : f[3][1] - '1';
			halfMoves = f.Length > 4 ? int.Parse(f[4]) : 0;
			fullMoves = f.Length > 5 ? int.Parse(f[5]) : 1;
			promotedX = -1;
		}

		// A FEN letter: upper case white, lower case black.
		private static Piece create(char c)
		{
			ChessColor color = char.IsUpper(c) ? ChessColor.White : ChessColor.Black;
			switch (char.ToLower(c)) {
				case 'p':
					return new Pawn(color);
				case 'n':
					return new Knight(color);
				case 'b':
					return new Bishop(color);
				case 'r':
					return new Rook(color);
				case 'q':
					return new Queen(color);
				default:
					return new King(color);
			}
		}

		// Null when the move is legal, else the reason. Fills in the result's capture and castling.
		private string judge(int sx, int sy, int ex, int ey, MovementResult result)
		{
			if (!inside(sx, sy) || !inside(ex, ey)) {
				return "The square is off the board.";
			}
			Piece p = _pieces[sy, sx], target = _pieces[ey, ex];
			if (p == null) {
				return "There is no piece on the start square.";
			}
			if (p.Color != turn) {
				return "It is the other side's turn.";
			}
			if (sx == ex && sy == ey) {
				return "The piece does not move.";
			}
			if (target != null && target.Color == p.Color) {
				return "The target square holds an own piece.";
			}
			Piece judged = sx == promotedX && sy == promotedY ? new Pawn(p.Color) : p;
			Movement m = new Movement { StartX = sx, StartY = sy, EndX = ex, EndY = ey,
				WithEat = target != null, IsTargetEnPassant = ex == epX && ey == epY };
			if (!judged.isAllowed(m)) {
				return "The piece does not move so.";
			}
			if (!clear(sx, sy, ex, ey)) {
				return "A piece stands in the way.";
			}
			bool castle = judged.pieceChar == 'k' && Math.Abs(ex - sx) == 2;
			string fault = castle ? castlingFault(p.Color, sx, sy, ex) : null;
			if (fault != null) {
				return fault;
			}
			Piece[,] before = _pieces;
			_pieces = (Piece[,])before.Clone();
			Piece eaten = place(sx, sy, ex, ey, judged.pieceChar == 'p');
			bool check = inCheck(p.Color);
			_pieces = before;
			if (check) {
				return "The move leaves the king in check.";
			}
			if (result != null) {
				result.Ate = eaten != null;
				result.AtePiece = eaten;
				result.isCastling = castle;
			}
			return null;
		}

		private string castlingFault(ChessColor color, int sx, int y, int ex)
		{
			int rx = ex > sx ? 7 : 0;
			Piece rook = _pieces[y, rx];
			if (!(ex > sx ? castling.isAllowKingSide(color) : castling.isAllowQueenSide(color))) {
				return "The castling right is lost.";
			}
			if (rook == null || rook.pieceChar != 'r' || rook.Color != color) {
				return "The rook is not on its corner.";
			}
			if (!clear(sx, y, rx, y)) {
				return "A piece stands between the king and the rook.";
			}
			if (attacked(sx, y, other(color)) || attacked((sx + ex) / 2, y, other(color))) {
				return "The king may not castle out of or through check.";
			}
			return null;
		}

		// Moves the pieces only (the rook too when castling) and returns the piece taken.
		private Piece place(int sx, int sy, int ex, int ey, bool pawn)
		{
			Piece p = _pieces[sy, sx], eaten = _pieces[ey, ex];
			if (pawn && ex != sx && eaten == null) {
				eaten = _pieces[sy, ex];
				_pieces[sy, ex] = null;
			}
			if (p.pieceChar == 'k' && Math.Abs(ex - sx) == 2) {
				int rx = ex > sx ? 7 : 0;
				_pieces[sy, (sx + ex) / 2] = _pieces[sy, rx];
				_pieces[sy, rx] = null;
			}
			_pieces[ey, ex] = p;
			_pieces[sy, sx] = null;
			return eaten;
		}

		private void move(int sx, int sy, int ex, int ey)
		{
			Piece p = _pieces[sy, sx];
			bool pawn = p.pieceChar == 'p' || (sx == promotedX && sy == promotedY);
			Piece eaten = place(sx, sy, ex, ey, pawn);
			if (p.pieceChar == 'k') {
				castling.setCastled(p.Color);
			}
			cornerLeft(sx, sy);
			cornerLeft(ex, ey);
			epX = pawn && Math.Abs(ey - sy) == 2 ? sx : -1;
			epY = (sy + ey) / 2;
			halfMoves = pawn || eaten != null ? 0 : halfMoves + 1;
			if (turn == ChessColor.Black) {
				fullMoves++;
			}
			turn = other(turn);
			promotedX = -1;
		}

		// A rook leaving or taken on its corner loses its castling right.
		private void cornerLeft(int x, int y)
		{
			if (y == 0) {
				castling.isWQueenSideAllow &= x != 0;
				castling.isWKingSideAllow &= x != 7;
			} else if (y == 7) {
				castling.isBQueenSideAllow &= x != 0;
				castling.isBKingSideAllow &= x != 7;
			}
		}

		// Every square strictly between start and end is empty; a move neither straight nor
		// diagonal (the knight's) has none.
		private bool clear(int sx, int sy, int ex, int ey)
		{
			int dx = Math.Sign(ex - sx), dy = Math.Sign(ey - sy);
			if (sx != ex && sy != ey && Math.Abs(ex - sx) != Math.Abs(ey - sy)) {
				return true;
			}
			for (int x = sx + dx, y = sy + dy; x != ex || y != ey; x += dx, y += dy) {
				if (_pieces[y, x] != null) {
					return false;
				}
			}
			return true;
		}

		// A piece of that colour could take on (x, y); castling is no attack.
		private bool attacked(int x, int y, ChessColor by)
		{
			for (int s = 0; s < 64; s++) {
				Piece p = _pieces[s >> 3, s & 7];
				if (p != null && p.Color == by && (p.pieceChar != 'k' || Math.Abs(x - (s & 7)) < 2)
					&& p.isAllowed(new Movement { StartX = s & 7, StartY = s >> 3, EndX = x, EndY = y, WithEat = true })
					&& clear(s & 7, s >> 3, x, y)) {
					return true;
				}
			}
			return false;
		}

		private bool inCheck(ChessColor color)
		{
			for (int s = 0; s < 64; s++) {
				Piece p = _pieces[s >> 3, s & 7];
				if (p != null && p.pieceChar == 'k' && p.Color == color) {
					return attacked(s & 7, s >> 3, other(color));
				}
			}
			return false;
		}

		private static ChessColor other(ChessColor color)
		{
			return color == ChessColor.White ? ChessColor.Black : ChessColor.White;
		}

		private static bool inside(int x, int y)
		{
			return x >= 0 && x < 8 && y >= 0 && y < 8;
		}
	}
}
