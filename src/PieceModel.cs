/// <summary>
/// The piece sets. OO means no set chosen yet.
/// </summary>
public enum PieceModel
{
	OO,
	BB,
	DW,
	SK,
	OR,
	GR
}
