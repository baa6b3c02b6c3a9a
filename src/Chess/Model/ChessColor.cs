/*
 * A Piece's colour, which Piece.getColor turns into 1 for White and -1 for Black.
 */
namespace Chess.Model
{
	public enum ChessColor
	{
		White,
		Black
	}
}
