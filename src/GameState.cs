/*
 * Plain snapshot of GameManager's match state, built by getCurrentBoard and applied by setBoard
 * and the undo history. The second constructor rebuilds one from a SaveGameState, which keeps the
 * last-move position as three separate components and stores the model values in a form cast back
 * to PieceModel.
 */
using UnityEngine;
using UnityEngine.UI;


using Chess.Model;

	public class GameState {
		public string _FEN;
		public int _sameMoveCount;
		public int _moveNum;
		public string _movePair = string.Empty;
		public string _movePairTemp = string.Empty;
		
		public int _activePlayer;
		
		public PieceModel _wi;
		public PieceModel _bi;
		
		public bool _kingInCheck;
		
		public bool _player1AI;
		public bool _player2AI;
		
		public int _gameState;
		
		public Vector3 _lastMovePos;
		
		public string _activePlayerColor;

		public int _gameTime;	
		
		public GameState()
		{
		}
		public GameState(SaveGameState gt)
		{
			_FEN = gt._FEN;
			_movePair = gt._movePair;
			_movePairTemp = gt._movePairTemp;
			
			_sameMoveCount = gt._sameMoveCount;
			_moveNum = gt._moveNum;
			
			_activePlayer = gt._activePlayer;
			
			_wi = (PieceModel)gt._wi;
			_bi = (PieceModel)gt._bi;
			
			_kingInCheck = gt._kingInCheck;
			
			_player1AI = gt._player1AI;
			_player2AI = gt._player2AI;
			
			_gameState = gt._gameState;

			_lastMovePos = new Vector3(gt._lastMovePosX, gt._lastMovePosY, gt._lastMovePosZ);
			
			this._activePlayerColor = gt._activePlayerColor;

			this._gameTime = gt._gameTime;
		}
	}
