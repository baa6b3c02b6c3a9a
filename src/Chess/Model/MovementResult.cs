/*
 * Carries the outcome of one move attempt: success and description, the move text, a capture flag
 * with the captured piece, and a castling flag.
 */
namespace Chess.Model
{
	public class MovementResult
	{
		public bool IsSuccess { get; set; }

		public string Description { get; set; }

		public string Move { get; set; }

		public bool Ate { get; set; }

		public Piece AtePiece { get; set; }

		public bool isCastling { get; set; }

		public MovementResult()
		{
			IsSuccess = true;
			isCastling = false;
			Ate = false;
			Description = "The movement is correct.";
			Move = "T";
		}
	}
}
