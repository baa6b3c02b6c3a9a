/*
 * Handles the promotion choice: each button stores a piece type in the GameManager, then selected
 * finishes the move to tagetPos, which must be set before a choice is made.
 */
using UnityEngine;
using Poke;

public class PromotePannel : MonoBehaviour {
	public EasyTween et;
	public GameManager gm;
	public Vector2 tagetPos;

	public void showPromotePanel(){
		GameConfig.ButtonClickSound();
		if (!et.IsObjectOpened()) {
			et.OpenCloseObjectAnimation ();
		}
	}

	public void promoteQueen(){
		gm.promotePiece = ChessPieceType.Queen;
		selected ();
	}

	public void promoteKnight(){
		gm.promotePiece = ChessPieceType.Knight;
		selected ();
	}

	public void promoteRook(){
		gm.promotePiece = ChessPieceType.Rook;
		selected ();
	}

	public void promoteBishop(){
		gm.promotePiece = ChessPieceType.Bishop;
		selected ();
	}

	void selected(){
		GameConfig.ButtonClickSound();
		//send
		if ((gm.activePlayer == 1 && GameConfig.instance.myColor == ChessPieceColor.White) || (gm.activePlayer == -1 && GameConfig.instance.myColor == ChessPieceColor.Black)) {
			MMessage.Send_PromoteSelection (gm.promotePiece);
		}
		gm.cuCon.ResetHighLight ();
		gm.allowSelect = false;
		if (et.IsObjectOpened ()) {
			et.OpenCloseObjectAnimation ();
		}
		// Both effect markers are parked at a fixed point before the move runs.
		gm.selectEffect.position = new Vector3 (4f, -3.495f, 4f);
		gm.targetEffect.position = new Vector3 (4f, -3.495f, 4f);
		gm.MovePiece (tagetPos);
	}
}
