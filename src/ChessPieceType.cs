/// <summary>
/// Pawn starts at 1, so Piece.getPieceType's index into "pnbrqk" plus one lands on these members.
/// </summary>
public enum ChessPieceType
{
	Pawn = 1,
	Knight,
	Bishop,
	Rook,
	Queen,
	King
}
