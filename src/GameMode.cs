/// <summary>
/// AI is the same value as Single: a game against the computer.
/// </summary>
public enum GameMode
{
	Single,
	TwoPlayers,
	Online,
	AI = Single
}
