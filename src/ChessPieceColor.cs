/// <summary>
/// Online, myColor gives this player's side: White plays activePlayer 1, Black plays -1.
/// </summary>
public enum ChessPieceColor
{
	White,
	Black
}
