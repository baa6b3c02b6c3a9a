using Chess.Model;

namespace Chess.Model.Pieces
{
	public class Rook : Piece
	{
		public Rook(ChessColor color) : base(color)
		{
			pieceChar = 'r';
		}

		/// <summary>
		/// Along its file (x kept) or along its rank (y kept).
		/// </summary>
		public override void InitializeRules()
		{
			Rules.Add(new Rule(
				(m) => m.EndX == m.StartX
				));

			Rules.Add(new Rule(
				(m) => m.EndY == m.StartY
				));
		}
	}
}
