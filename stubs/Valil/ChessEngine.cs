// A stand-in for the chess engine that AI calls: a plain minimax search (with alpha-beta cuts) and a material count, on the game's own Board.
using System;
using System.Collections.Generic;
using System.Linq;
using Chess.Model;
using UnityEngine;

namespace Valil.Chess.Engine
{
	public class ChessEngine
	{
		private static readonly int[] values = { 0, 100, 300, 300, 500, 900, 0 };

		private System.Random random;

		// With shuffle, the first moves are tried in a random order, so a different one of the
		// equally good moves may be chosen each time.
		public ChessEngine(bool shuffle)
		{
			if (shuffle) {
				random = new System.Random();
			}
		}

		/// <summary>
		/// Searches depth plies from the position of the FEN (the moves played before it are not
		/// needed) and returns the best move for the side to move as "e2e4", or null when it has
		/// no legal move.
		/// </summary>
		public string GetNextMove(string fen, string[] movesPlayed, int depth)
		{
			Board board = Board.fromFEN(fen);
			IEnumerable<string> moves = legal(board);
			if (random != null) {
				moves = moves.OrderBy(m => random.Next());
			}
			string best = null;
			int alpha = -int.MaxValue;
			foreach (string move in moves.ToList()) {
				int score = -search(play(board, move), Math.Max(depth, 1) - 1, -int.MaxValue, -alpha);
				if (best == null || score > alpha) {
					alpha = score;
					best = move;
				}
			}
			return best;
		}

		// The score for the side to move; a mate found sooner scores further from zero.
		private int search(Board board, int depth, int alpha, int beta)
		{
			if (depth == 0) {
				return material(board);
			}
			bool any = false;
			foreach (string move in legal(board)) {
				any = true;
				alpha = Math.Max(alpha, -search(play(board, move), depth - 1, -beta, -alpha));
				if (alpha >= beta) {
					break;
				}
			}
			return any ? alpha : board.kingInCheck ? -100000 - depth : 0;
		}

		private static int material(Board board)
		{
			int sum = 0;
			foreach (Piece p in board._pieces) {
				if (p != null) {
					sum += values[(int)p.getPieceType()] * (p.Color == board.turn ? 1 : -1);
				}
			}
			return sum;
		}

		private static IEnumerable<string> legal(Board board)
		{
			return board.moves().Select(m => "" + (char)('a' + (m & 7)) + (char)('1' + (m >> 3 & 7))
				+ (char)('a' + (m >> 6 & 7)) + (char)('1' + (m >> 9)));
		}

		// A pawn reaching the last rank is promoted to a queen first, as GameManager does, then
		// moved.
		private static Board play(Board board, string move)
		{
			Board next = board.copy();
			int x = move[0] - 'a', y = move[1] - '1';
			if (next._pieces[y, x] != null && next._pieces[y, x].pieceChar == 'p' && (move[3] == '1' || move[3] == '8')) {
				next.promote(new Vector2(x, y), 'q');
			}
			next.MovePiece(char.ToUpper(move[0]), move[1] - '0', char.ToUpper(move[2]), move[3] - '0');
			return next;
		}
	}
}
