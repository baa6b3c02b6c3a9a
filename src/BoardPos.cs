/*
 * Holds one board square as an integer row and a column letter, defaulting to 'A'.
 */
using UnityEngine;

public class BoardPos {
	public int row;
	public char col = 'A';

	public BoardPos(int _row, char _col) {
		col = _col;
		row = _row;
	}
}
