/// <summary>
/// The value is the depth the AI searches.
/// </summary>
public enum AILevel
{
	Easy = 1,
	Moderate = 2,
	Hard = 3
}
