/*
 * Defines the queen, shown as 'q', by the bishop's two diagonal rules plus one rule for an
 * unchanged column and one for an unchanged row.
 */
using Chess.Model;

namespace Chess.Model.Pieces
{
	public class Queen : Piece
	{
		public Queen(ChessColor color) : base(color)
		{
			pieceChar = 'q';
		}
		
		public override void InitializeRules()
		{
			Rules.Add(new Rule(
				(m) => m.StartX - m.EndX == m.StartY - m.EndY
				));
			
			Rules.Add(new Rule(
				(m) => m.StartX - m.EndX == - (m.StartY - m.EndY)
				));

			Rules.Add(new Rule(
				(m) => m.EndX == m.StartX
				));

			Rules.Add(new Rule(
				(m) => m.EndY == m.StartY
				));
		}
	}
}
