/// <summary>
/// NoEnd is the same value as Playing: a game still on.
/// </summary>
public enum EndGame
{
	Choosing,
	Playing,
	WhiteWin,
	BlackWin,
	DrawGame,
	NoEnd = Playing
}
