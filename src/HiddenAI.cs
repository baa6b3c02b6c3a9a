using UnityEngine;

/// <summary>
/// With the preference ActiveAI at 1, the computer plays the player's own moves too.
/// </summary>
public class HiddenAI : MonoBehaviour {
	public bool isActive;

	void Awake() {
		isActive = PlayerPrefs.GetInt("ActiveAI", -1) == 1;
	}

	/// <summary>
	/// Locks input and lets the game's AI play the side to move; online only on this player's turn.
	/// </summary>
	public void doAI() {
		GameManager gm = GameManager.instance;
		if (GameConfig.instance.gameMode == GameMode.Online &&
			gm.activePlayer != (GameConfig.instance.myColor == ChessPieceColor.White ? 1 : -1)) {
			return;
		}
		gm.allowSelect = false;
		gm.gameAI.doAI();
	}
}
