using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Keeps every position of the game in order; the undo button steps back to the player's previous turn.
/// </summary>
public class UndoManager : MonoBehaviour {
	private List<GameState> history = new List<GameState>();

	public void addHistory(GameState state) {
		history.Add(state);
	}

	/// <summary>
	/// Only while input is open. Against the computer, positions where the computer is to move are
	/// dropped too, so that the player is to move again.
	/// </summary>
	public void undoMove() {
		GameManager gm = GameManager.instance;
		if (!gm.allowSelect || history.Count < 2) {
			return;
		}
		GameConfig.ButtonClickSound();
		history.RemoveAt(history.Count - 1);
		if (GameConfig.instance.gameMode == GameMode.AI) {
			while (history.Count > 1 && isComputerToMove(history[history.Count - 1])) {
				history.RemoveAt(history.Count - 1);
			}
		}
		gm.setBoard(history[history.Count - 1]);
	}

	bool isComputerToMove(GameState state) {
		return state._activePlayer == 1 ? state._player1AI : state._player2AI;
	}
}
