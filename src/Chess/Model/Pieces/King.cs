/*
 * Defines the king, shown as 'k', by eight one-square step rules and four castling rules tied to
 * fixed squares, with X as column and Y as row.
 */
namespace Chess.Model.Pieces
{
	public class King : Piece
	{
		public King(ChessColor color) : base(color)
		{
			pieceChar = 'k';
		}

		public override void InitializeRules()
		{
            
			// Each of the next eight rules fixes one of the eight neighbouring offsets, e.g. from
			// (4,0) this one allows only (5,1).
			Rules.Add(new Rule(
					m => m.EndX == m.StartX + 1,
					m => m.EndY == m.StartY + 1
				));

			Rules.Add(new Rule(
					m => m.EndX == m.StartX - 1,
					m => m.EndY == m.StartY - 1
			    ));

			Rules.Add(new Rule(
					m => m.EndX == m.StartX - 1,
					m => m.EndY == m.StartY + 1
				));

			Rules.Add(new Rule(
					m => m.EndX == m.StartX + 1,
					m => m.EndY == m.StartY - 1
				));

			Rules.Add(new Rule(
					m => m.EndX == m.StartX + 1,
					m => m.EndY == m.StartY
				));

			Rules.Add(new Rule(
					m => m.EndX == m.StartX,
					m => m.EndY == m.StartY + 1
				));

			Rules.Add(new Rule(
					m => m.EndX == m.StartX - 1,
					m => m.EndY == m.StartY
				));

			Rules.Add(new Rule(
					m => m.EndX == m.StartX,
					m => m.EndY == m.StartY - 1
				));


			// Castling rules only check coordinates for the piece's own color: white goes from
			// (4,0) to (6,0) here or to (2,0) in the next rule, and black does the same on row 7;
			// these rules do not read the castling flags.
			Rules.Add(new Rule(
					m => Color == ChessColor.White,
					m => m.StartX == 4,
					m => m.StartY == 0,
					m => m.EndX == 6,
					m => m.EndY == 0
				));

			Rules.Add(new Rule(
					m => Color == ChessColor.White,
					m => m.StartX == 4,
					m => m.StartY == 0,
					m => m.EndX == 2,
					m => m.EndY == 0
				));

			Rules.Add(new Rule(
					m => Color == ChessColor.Black,
					m => m.StartX == 4,
					m => m.StartY == 7,
					m => m.EndX == 6,
					m => m.EndY == 7
				));

			Rules.Add(new Rule(
					m => Color == ChessColor.Black,
					m => m.StartX == 4,
					m => m.StartY == 7,
					m => m.EndX == 2,
					m => m.EndY == 7
				));
		}
	}
}
