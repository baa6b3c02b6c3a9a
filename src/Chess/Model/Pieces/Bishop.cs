/*
 * Defines the bishop, shown as 'b', by two rules: equal column and row change, or opposite ones,
 * which are the two diagonals.
 */
using Chess.Model;

namespace Chess.Model.Pieces
{
	public class Bishop : Piece
	{
		public Bishop(ChessColor color) : base(color)
		{
			pieceChar = 'b';
		}
		
		public override void InitializeRules()
		{
			Rules.Add(new Rule(
				(m) => m.StartX - m.EndX == m.StartY - m.EndY
				));
			
			Rules.Add(new Rule(
				(m) => m.StartX - m.EndX == - (m.StartY - m.EndY)
				));
		}
	}
}
