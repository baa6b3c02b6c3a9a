/*
 * Keeps four castling flags, king side and queen side for each color, all true when constructed.
 * setCastled clears both flags of one color, and isCastled reports true once both are cleared, so
 * it cannot tell castling apart from losing both rights another way. getCastlingStatus writes the
 * flags as the letters K, Q, k, q in the form of the FEN castling field, and createCastlingStatus
 * reads such a string back.
 */
namespace Chess.Model
{
	public class CastlingStatus
	{
		public bool isWKingSideAllow = true;
		public bool isWQueenSideAllow = true;
		public bool isBKingSideAllow = true;
		public bool isBQueenSideAllow = true;

		public CastlingStatus () // default allows all
		{
		}

		public void setCastled(ChessColor color)
		{
			if (color == ChessColor.White) {
				isWKingSideAllow = false;
				isWQueenSideAllow = false;
			} else {
				isBKingSideAllow = false;
				isBQueenSideAllow = false;
			}
		}

		public bool isCastled(ChessColor color)
		{
			if (color == ChessColor.White) {
				return !isWKingSideAllow && !isWQueenSideAllow;
			} else {
				return !isBKingSideAllow && !isBQueenSideAllow;
			}
		}

		public bool isAllowQueenSide(ChessColor color)
		{
			if (color == ChessColor.White) {
				if (isWQueenSideAllow == true) {
					return true;
				} else {
					return false;
				}
			} else {
				if (isBQueenSideAllow == true) {
					return true;
				} else {
					return false;
				}
			}
		}

		public bool isAllowKingSide(ChessColor color)
		{
			if (color == ChessColor.White) {
				if (isWKingSideAllow == true) {
					return true;
				} else {
					return false;
				}
			} else {
				if (isBKingSideAllow == true) {
					return true;
				} else {
					return false;
				}
			}
		}

		/// <summary>
		/// Uppercase letters are white and lowercase are black, and "-" means no rights are left;
		/// e.g. setCastled(White) on a fresh object makes this return "kq".
		/// </summary>
		public string getCastlingStatus() 
		{
			string cClrStatus = string.Empty;
			if (isWKingSideAllow == true) {
				cClrStatus += 'K';
			} 
			if (isWQueenSideAllow == true) {
				cClrStatus += 'Q';
			} 
			if (isBKingSideAllow == true) {
				cClrStatus += 'k';
			}
			if (isBQueenSideAllow == true) {
				cClrStatus += 'q';
			}
			if (cClrStatus.Length == 0){
				return "-";
			} else {
				return cClrStatus;
			}
		}

		/// <summary>
		/// All flags start false, so only the letters present grant rights; '-' and any other
		/// character are skipped, e.g. "Kq" gives white king side and black queen side only.
		/// </summary>
		public static CastlingStatus createCastlingStatus(string castStr) {
			CastlingStatus res = new CastlingStatus();
			
			res.isWKingSideAllow = false;
			res.isWQueenSideAllow = false;
			res.isBKingSideAllow = false;
			res.isBQueenSideAllow = false;

			foreach (char ch in castStr.ToCharArray()) {
				switch (ch) {
					case 'K':
						res.isWKingSideAllow = true;
						break;
					case 'Q':
						res.isWQueenSideAllow = true;
						break;
					case 'k':
						res.isBKingSideAllow = true;
						break;
					case 'q':
						res.isBQueenSideAllow = true;
						break;
					default:
						break;
				}
			}

			return res;
		}
	}
}
