using UnityEngine;

/// <summary>
/// The player's taps on the board. On a D-pad device the arrow keys move a cursor over the squares
/// and Return taps the cursor's square.
/// </summary>
public class PlayerControl : MonoBehaviour {
	public bool isDpad;
	public Transform dpadCursor;

	/// <summary>
	/// Shows the cursor on the board for the turn that begins.
	/// </summary>
	public void ShowDPad() {
		dpadCursor.gameObject.SetActive(true);
	}

	void Update() {
		GameManager gm = GameManager.instance;
		if (gm == null || !gm.allowSelect || !isPlayerTurn(gm)) {
			return;
		}

		if (isDpad && dpadCursor.gameObject.activeSelf) {
			int x = Mathf.RoundToInt(dpadCursor.position.x);
			int y = Mathf.RoundToInt(dpadCursor.position.z);
			if (Input.GetKeyDown(KeyCode.UpArrow)) y++;
			if (Input.GetKeyDown(KeyCode.DownArrow)) y--;
			if (Input.GetKeyDown(KeyCode.RightArrow)) x++;
			if (Input.GetKeyDown(KeyCode.LeftArrow)) x--;
			x = Mathf.Clamp(x, 0, 7);
			y = Mathf.Clamp(y, 0, 7);
			dpadCursor.position = new Vector3(x, dpadCursor.position.y, y);
			if (Input.GetKeyDown(KeyCode.Return)) {
				tapSquare(gm, new Vector2(x, y));
				return;
			}
		}

		if (Input.GetMouseButtonUp(0) && !CameraCore.isRotating) {
			RaycastHit hit;
			if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit)) {
				tapSquare(gm, new Vector2(Mathf.RoundToInt(hit.transform.position.x), Mathf.RoundToInt(hit.transform.position.z)));
			}
		}
	}

	/// <summary>
	/// Online only the local colour is played here; offline every side that the computer does not play.
	/// </summary>
	bool isPlayerTurn(GameManager gm) {
		if (GameConfig.instance.gameMode == GameMode.Online) {
			return gm.activePlayer == (GameConfig.instance.myColor == ChessPieceColor.White ? 1 : -1);
		}
		return gm.activePlayer == 1 ? !gm.player1AI : !gm.player2AI;
	}

	/// <summary>
	/// A piece of the side to move is selected (or deselected); a lit square takes the selected piece,
	/// through the promotion panel when the pawn promotes.
	/// </summary>
	void tapSquare(GameManager gm, Vector2 square) {
		PieceController piece = PieceController.getPiece(square);
		if (piece != null && piece.colorTag == gm.activePlayer) {
			gm.SelectPiece(piece);
		} else if (gm.gameState == 1 && gm.cuCon.isHighlighted(square)) {
			if (gm.showPromoteFlag) {
				gm.selectPromotion(square);
			} else {
				gm.cuCon.ResetHighLight();
				gm.allowSelect = false;
				gm.targetEffect.position = new Vector3(square.x, -0.495f, square.y);
				if (isDpad) {
					dpadCursor.gameObject.SetActive(false);
				}
				gm.MovePiece(square);
			}
		}
	}
}
