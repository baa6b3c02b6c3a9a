namespace Chess.Model
{
	/// <summary>
	/// A move as the rules read it: x is the file (0 for a) and y the rank (0 for rank 1).
	/// WithEat: the target holds an opponent's piece. IsTargetEnPassant: the target is the en passant
	/// square.
	/// </summary>
	public class Movement
	{
		public int StartX { get; set; }

		public int StartY { get; set; }

		public int EndX { get; set; }

		public int EndY { get; set; }

		public bool WithEat { get; set; }

		public bool IsTargetEnPassant { get; set; }
	}
}
