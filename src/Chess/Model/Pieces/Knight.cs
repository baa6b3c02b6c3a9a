/*
 * Defines the knight, shown as 'n', by eight rules, one per L-shaped offset of one square on one
 * axis and two on the other.
 */
using Chess.Model;

namespace Chess.Model.Pieces
{
	public class Knight : Piece
	{
		public Knight(ChessColor color) : base(color)
		{
			pieceChar = 'n';
		}
		
		public override void InitializeRules()
		{
			// From (1,0) this rule allows only (2,2); the first four rules move two rows and the
			// last four move two columns.
			Rules.Add(new Rule(
				m => m.EndX == m.StartX + 1,
				m => m.EndY == m.StartY + 2
			));

			Rules.Add(new Rule(
				m => m.EndX == m.StartX - 1,
				m => m.EndY == m.StartY + 2
			));

			Rules.Add(new Rule(
				m => m.EndX == m.StartX - 1,
				m => m.EndY == m.StartY - 2
			));

			Rules.Add(new Rule(
				m => m.EndX == m.StartX + 1,
				m => m.EndY == m.StartY - 2
			));

			Rules.Add(new Rule(
				m => m.EndX == m.StartX + 2,
				m => m.EndY == m.StartY + 1
			));

			Rules.Add(new Rule(
				m => m.EndX == m.StartX + 2,
				m => m.EndY == m.StartY - 1
			));

			Rules.Add(new Rule(
				m => m.EndX == m.StartX - 2,
				m => m.EndY == m.StartY + 1
			));

			Rules.Add(new Rule(
				m => m.EndX == m.StartX - 2,
				m => m.EndY == m.StartY - 1
			));
		}
	}
}
