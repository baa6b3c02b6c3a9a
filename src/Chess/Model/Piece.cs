using System.Collections.Generic;

namespace Chess.Model
{
	/// <summary>
	/// A piece allows a move when one of its rules fits it. The rules only describe the piece's
	/// movement: the board checks turns, paths, checks and castling.
	/// </summary>
	public abstract class Piece
	{
		public ChessColor Color { get; private set; }

		// Lower case FEN letter, set by each subclass.
		public char pieceChar;

		protected List<Rule> Rules = new List<Rule>();

		protected Piece(ChessColor color)
		{
			Color = color;
			InitializeRules();
		}

		public abstract void InitializeRules();

		public bool isAllowed(Movement m)
		{
			foreach (Rule rule in Rules) {
				if (rule.fits(m)) {
					return true;
				}
			}
			return false;
		}

		public ChessPieceType getPieceType()
		{
			return (ChessPieceType)("pnbrqk".IndexOf(pieceChar) + 1);
		}

		// The player tag: 1 for white, -1 for black.
		public int getColor()
		{
			return Color == ChessColor.White ? 1 : -1;
		}
	}
}
