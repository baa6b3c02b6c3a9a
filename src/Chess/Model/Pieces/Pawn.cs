/*
 * Defines the pawn, shown as 'p', with six rules per color, each starting with a color check so
 * that only the rules of the pawn's own side can hold. White moves toward higher Y and black
 * toward lower Y; plain advances require the move not to capture, while diagonal steps require a
 * capture or the en passant flag.
 */
using Chess.Model;

namespace Chess.Model.Pieces
{
	public class Pawn : Piece
	{
		public Pawn(ChessColor color) : base(color)
		{
			pieceChar = 'p';
		}

		/// <summary>
		/// The double step is tied to the start row, 1 for white and 6 for black, so a white pawn
		/// at (4,1) may reach (4,2) or (4,3), but one at (4,2) only (4,3).
		/// </summary>
		public override void InitializeRules()
		{
			// --- MOVIMIENTOS DE CAMINO

			// Mover 1 espacio y no matar
			Rules.Add(new Rule(
				(m) => Color == ChessColor.White,
				(m) => !m.WithEat,
				(m) => m.EndX == m.StartX,
				(m) => m.EndY == (m.StartY + 1)
			));

			// Mover dos espacios y no matar
			Rules.Add(new Rule(
				(m) => Color == ChessColor.White,
				(m) => !m.WithEat,
				(m) => m.StartY == 1,
				(m) => m.EndX == m.StartX,
				(m) => m.EndY == (m.StartY + 2)
			));

			// --- MOVIMIENTOS DE MATAR

			// Mover un espacio en diagonal hacia la derecha a matar
			Rules.Add(new Rule(
				(m) => Color == ChessColor.White,
				(m) => m.WithEat,
				(m) => m.EndX == (m.StartX + 1),
				(m) => m.EndY == (m.StartY + 1)
			));

			// Mover un espacio en diagonal hacia la izquierda a matar
			Rules.Add(new Rule(
				(m) => Color == ChessColor.White,
				(m) => m.WithEat,
				(m) => m.EndX == (m.StartX - 1),
				(m) => m.EndY == (m.StartY + 1)
			));

            // En passant rules check IsTargetEnPassant instead of WithEat, using the same diagonal
            // offsets as a capture, e.g. white from (4,4) to (3,5).
            Rules.Add(new Rule(
               (m) => Color == ChessColor.White,
               (m) => m.IsTargetEnPassant,
               (m) => m.EndX == (m.StartX - 1),
               (m) => m.EndY == (m.StartY + 1)
           ));

            Rules.Add(new Rule(
               (m) => Color == ChessColor.White,
               (m) => m.IsTargetEnPassant,
               (m) => m.EndX == (m.StartX + 1),
               (m) => m.EndY == (m.StartY + 1)
           ));

            
			// Black rules mirror the white ones with Y decreasing, e.g. a black pawn at (4,6) may
			// go to (4,5), or to (4,4) by the next rule.
			Rules.Add(new Rule(
				(m) => Color == ChessColor.Black,
				(m) => !m.WithEat,
				(m) => m.EndX == m.StartX,
				(m) => m.EndY == (m.StartY - 1)
			));

            // Mover dos espacios y no matar
			Rules.Add(new Rule(
				(m) => Color == ChessColor.Black,
				(m) => !m.WithEat,
				(m) => m.StartY == 6,
				(m) => m.EndX == m.StartX,
				(m) => m.EndY == (m.StartY - 2)
			));

			Rules.Add(new Rule(
				(m) => Color == ChessColor.Black,
				(m) => m.WithEat,
				(m) => m.EndX == (m.StartX + 1),
				(m) => m.EndY == (m.StartY - 1)
			));

			Rules.Add(new Rule(
				(m) => Color == ChessColor.Black,
				(m) => m.WithEat,
				(m) => m.EndX == (m.StartX - 1),
				(m) => m.EndY == (m.StartY - 1)
			));

            Rules.Add(new Rule(
                (m) => Color == ChessColor.Black,
                (m) => m.IsTargetEnPassant,
                (m) => m.EndX == (m.StartX + 1),
                (m) => m.EndY == (m.StartY - 1)
            ));

            Rules.Add(new Rule(
                (m) => Color == ChessColor.Black,
                (m) => m.IsTargetEnPassant,
                (m) => m.EndX == (m.StartX - 1),
                (m) => m.EndY == (m.StartY - 1)
            ));
		}
	}
}
