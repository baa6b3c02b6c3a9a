/*
 * Runs one chess match in the scene. A Board model decides what is legal, and this manager mirrors
 * it with spawned piece objects and a signed int grid, turning board squares (x, y) into algebraic
 * squares for the model. A side picks a piece through SelectPiece or SelectPieceAI, MovePieceTest
 * checks a target, and MovePiece applies the move to the model and starts the animated move,
 * capture or castling. endMove then flips the side to move, ends the game on mate or repetition,
 * saves undo history and hands the turn to the AI or the player. GameState snapshots from
 * getCurrentBoard feed undo and saving, and setBoard rebuilds everything from one.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

using Chess.Model;

public class GameManager : MonoBehaviour {		
		/// <summary>
		/// Set in Awake and cleared by GameOverPanel.OnOkClick when the match is left.
		/// </summary>
		public static GameManager instance; //Static reference to this object
		public CubeController cuCon;
		/// <summary>
		/// Indexed by getModelIndex; each entry supplies the six prefabs CreatePiece instantiates.
		/// </summary>
		public PiecePrefabList[] modelList;

		/// <summary>
		/// Whether side 1 (white) and side -1 (black) are played by gameAI; Start clears both
		/// outside AI mode, and endMove reads them to decide who plays next.
		/// </summary>
		public bool player1AI;
		public bool player2AI;
	
		//Materials for top and bottom side of each board square
		public Material DarkMat; 
		public Material LightMat;
		
		//Player to move. 1 = white, -1 = black
		public int activePlayer = 1;
		//Game state. 0 = waiting for player, 1 = a piece is selected
		public int gameState;
		
		public CameraCore camCore; //So we can disable it while moving so we don't roll our board
		public PieceController SelectedPiece; //Whichever piece we have currently selected
		
		/// <summary>
		/// Vertical spawn position passed to every piece CreatePiece instantiates; this class never
		/// assigns it, so it stays 0.
		/// </summary>
		private int _pieceHeight; //Piece height
		private static int _boardSize = 8;
		/// <summary>
		/// Mirror of piece placement indexed [x, y]: 0 is an empty square, otherwise (int)piece
		/// type times the player tag, so the sign gives the colour. MovePiece reads it to detect en
		/// passant.
		/// </summary>
		private int[,] _boardPieces = new int[_boardSize,_boardSize];
		//Board definition
		public Board _board;
		/// <summary>
		/// FEN of the current position, refreshed from _board after each move and shown in fenText.
		/// </summary>
		public string fenString = string.Empty;
		public Text fenText;
		/// <summary>
		/// Repetition tracking: movePairTemp collects white's move and then black's, movePair holds
		/// the reversed form of the last full pair, and sameMoveCount counts consecutive pairs that
		/// matched it.
		/// </summary>
		private string movePair = string.Empty;
		private string movePairTemp = string.Empty;
		public int moveNum = 1;
		public bool kingInCheck = false;
		private int sameMoveCount = 0;
		/// <summary>
		/// "W" or "B" once endMove runs or a game is loaded; on a fresh game it is null until the
		/// first endMove, and MovePiece treats null like white.
		/// </summary>
		private string _activePlayerColor;

		//AI
		public AI gameAI;
		//Temporal selection effect 
		public Transform selectEffect; 
		public Transform targetEffect;
		public Transform lastMoveEffect;

		//piece model
		public PieceModel wi;
		public PieceModel bi;

		// time for game
		//game time
		private int startTime;
		public int gameTime;

		//time controller
		public TimerPanel timeScript;

		//undo manager script
		public UndoManager undoManager;

		//save game button
		public GameObject saveGame;

		/// <summary>
		/// Configured search depth, kept so endMove can restore gameAI.deep after changing it
		/// during repetitions.
		/// </summary>
		private int AIDeep;

		public AudioSource audioS;
		//play action controller
		public PlayerControl PC;
		
		public AudioClip startSound;
		
		public AudioClip myTurnSound;

		//promotion
		public bool showPromoteFlag = false;
		/// <summary>
		/// Piece a human promotion becomes; promotions on an AI side in MovePiece always use a
		/// queen.
		/// </summary>
		public ChessPieceType promotePiece = ChessPieceType.Queen;
		public PromotePannel promotePanel;

		public GameOverPanel gameOver;
		public GameObject checkIndi;
		/// <summary>
		/// Read by GameOverPanel to build its title; Choosing until Start sets Playing.
		/// </summary>
		public EndGame g_result = EndGame.Choosing;

		//the hidden AI
		public HiddenAI hiddenAI;

		/// <summary>
		/// Input gate: doEndGame clears it, endMove sets it only when no AI is to move, and
		/// saveCurrentGame does nothing while it is false.
		/// </summary>
		public bool allowSelect = true;

		//check mate
		public bool checkMate = false;
	
		/// <summary>
		/// Runs before any Start, so other components can reach the manager through instance during
		/// their own Start.
		/// </summary>
		void Awake() {
			instance = this;
		}

		// Use this for initialization
		void Start () {
			//start game timer
			startTime = (int)Time.time;

			// PieceModel.OO leaves the scene's default model for that side in place.
			if(GameConfig.instance != null)
			{
				if(GameConfig.instance.whiteModel != PieceModel.OO)
				{
					wi = GameConfig.instance.whiteModel;
				}
				
				if(GameConfig.instance.blackModel != PieceModel.OO)
				{
					bi = GameConfig.instance.blackModel;
				}
				
				//AI level
				gameAI.deep = (int)(GameConfig.instance.aiLevel);
				// Baseline depth that endMove restores after repetitions.
				AIDeep = gameAI.deep;

				if(GameConfig.instance.gameMode != GameMode.AI)
				{
					player1AI = false;
					player2AI = false;
				}

				GameConfig.instance.audioS.PlayOneShot(startSound);
			}

			//init camera position to override old rotation angle
			camCore.InitilazingRotation();
		
			_board = new Board();
			PieceController.list = new List<PieceController>();
			
			// Resume path: a saved game in AI mode rebuilds the board from its snapshot, records
			// it as the first undo entry and returns before the hidden AI step at the end of
			// Start.
			if(GameConfig.instance.gameMode == GameMode.AI && GameConfig.instance.savedGame != null)
			{
				//hide ads
				AdmobMIRETRA._hideBanner();
				//restore board
				setBoard(GameConfig.instance.savedGame);
				//clear saved game
				GameConfig.instance.savedGame = null;
				//show black or white win on title when end game
				g_result = EndGame.Playing;
				
				//add first move
				undoManager.gameObject.SetActive(true);
				saveGame.SetActive(true);
				saveHistory();
				return;
			}
			else 
			{
				// New game: spawn the standard setup and reset the move flags.
				AddPieces();
				
				//reset some flags
				moveNum = 1;
				checkMate = false;
				allowSelect = true;
				kingInCheck = false;
				
				
				gameState = 0;
				fenString = _board.toFEN();
				fenText.text = fenString;
				
				//show black or white win on title when end game
				g_result = EndGame.Playing;

				// Online: GameConfig repeats AckLoop every 10 seconds, starting after 10 seconds,
				// and only the clock of white, who moves first, starts; undo and saving stay
				// hidden.
				if(GameConfig.instance.gameMode == GameMode.Online)
				{
					GameConfig.instance.InvokeRepeating("AckLoop", 10.0f, 10.0f);
					
					timeScript.gameObject.SetActive(true);
					
					if(GameConfig.instance.myColor == ChessPieceColor.White)
					{
						timeScript.isMyTimeCounting = true;
						
						if(PC.isDpad)
						{
							PC.ShowDPad();
						}
					}
					else
					{
						timeScript.isOppoTimeCounting = true;
					}
				}
				else
				{
					//add undo manager first status
					undoManager.gameObject.SetActive(true);
					// Local modes get undo and save, with the opening position as the first
					// history entry.
					saveGame.SetActive(true);
					saveHistory();
					
					if(PC.isDpad)
					{
						PC.ShowDPad();
					}
				}
			}

			if(hiddenAI != null && hiddenAI.isActive)
			{
				hiddenAI.doAI();
			}
		}

		/// <summary>
		/// Restores a snapshot by copying counters and flags, rebuilding _board from the FEN and
		/// respawning every piece from it. Elapsed time is restored by moving startTime back: a
		/// snapshot with 120 s played, loaded at Time.time 5, gives startTime -115, so the clock
		/// continues from 120.
		/// </summary>
		public void setBoard(GameState state)
		{
			fenString = state._FEN;
			fenText.text = fenString;
			
			moveNum = state._moveNum;
			movePair = state._movePair;
			movePairTemp = state._movePairTemp;
			sameMoveCount = state._sameMoveCount;
			
			wi = state._wi;
			bi = state._bi;
			
			checkMate = false;
			kingInCheck = state._kingInCheck;
			if(kingInCheck)
			{
				checkIndi.SetActive(true);
			}
			else
			{
				checkIndi.SetActive(false);
			}
			
			gameState = state._gameState;
			lastMoveEffect.position = state._lastMovePos;
			
			player1AI = state._player1AI;
			player2AI = state._player2AI;
			
			//restore time
			startTime = (int)Time.time - state._gameTime;
			
			//restore board
			_board = Board.fromFEN(fenString);

			SetPieces();

			//close promote panel
			if(promotePanel.et.IsObjectOpened())
			{
				promotePanel.et.OpenCloseObjectAnimation();
			}
			showPromoteFlag = false;
			
			// When Start resumes a saved game, savedGame is still set at this point, so highlights
			// are reset only for later loads.
			if(GameConfig.instance.savedGame == null)
			{
				cuCon.ResetHighLight();
			}

			_activePlayerColor = state._activePlayerColor;
			activePlayer = state._activePlayer;
			
			// Input reopens whichever side the snapshot has to move.
			allowSelect = true;
		}

		/// <summary>
		/// Snapshot of everything setBoard restores; _gameTime is seconds since startTime, so it
		/// stays right across loads.
		/// </summary>
		public GameState getCurrentBoard()
		{
			return new GameState(){ _FEN = fenString, 
									_moveNum = moveNum, 
									_movePair = movePair, 
									_movePairTemp = movePairTemp, 
									_sameMoveCount = sameMoveCount,  
									_activePlayer = activePlayer, 
									_wi = wi, 
									_bi = bi, 
									_kingInCheck = kingInCheck, 
									_gameState = gameState, 
									_lastMovePos = lastMoveEffect.position, 
									_activePlayerColor = _activePlayerColor, 
									_player1AI = player1AI, 
									_player2AI = player2AI,
									_gameTime = (int)Time.time - startTime};
		}

		/// <summary>
		/// Pushes the current snapshot to the undo manager; this is done for the opening position
		/// and after each move outside online play.
		/// </summary>
		public void saveHistory()
		{
			GameState state = getCurrentBoard();
			undoManager.addHistory(state);
		}

		/// <summary>
		/// The save button: keeps the position for PannelManager.Single_Loadsave. Only while input is
		/// open, so that a loaded game resumes with the player to move.
		/// </summary>
		public void saveCurrentGame()
		{
			if(!allowSelect)
				return;

			// The snapshot and AI level are binary-serialized and kept as Base64 text under the
			// PlayerPrefs key savedgame.
			MemoryStream memStream = new MemoryStream();
			new BinaryFormatter().Serialize(memStream, new SaveGameState(getCurrentBoard(), (int)GameConfig.instance.aiLevel));
			PlayerPrefs.SetString("savedgame", Convert.ToBase64String(memStream.ToArray()));
			PlayerPrefs.Save();
			Toast.showText("Game saved");
		}

		/// <summary>
		/// Destroys the spawned pieces, empties the int grid and spawns one object per occupied
		/// square of _board. _board._pieces is indexed [row, column], so j becomes x and i becomes
		/// y.
		/// </summary>
		void SetPieces()
		{
			PieceController.ClearPieces();
			
			_boardPieces = new int[_boardSize,_boardSize];
			
			//set piece
			for(int i = 0; i < _boardSize; ++i)
			{
				for(int j = 0; j < _boardSize; ++j)
				{
					if(_board._pieces[i,j] != null)
					{
						CreatePiece(_board._pieces[i,j].getPieceType(), j, i, _board._pieces[i,j].getColor());
					}
				}
			}
		}

		// Creates the board for the new game
		void AddPieces() {
			// The model is reset to the start position first; the objects below mirror it, with
			// white (tag 1) on rows 0 and 1, black (tag -1) on rows 6 and 7, and files a to h
			// along x.
			_board.InitializeForStartGame();
			
			int i, j;
			//pawns
			for (int _iter = 0; _iter < _boardSize; _iter++) {
				CreatePiece(ChessPieceType.Pawn, _iter, 1, 1);
				CreatePiece(ChessPieceType.Pawn, _iter, 6, -1);
			}
			//rest of pieces
			i = 0;
			j = 1;
			
			CreatePiece(ChessPieceType.Rook, 0, i, j);
			CreatePiece(ChessPieceType.Knight, 1, i, j);
			CreatePiece(ChessPieceType.Bishop, 2, i, j);
			CreatePiece(ChessPieceType.Queen, 3, i, j);
			CreatePiece(ChessPieceType.King, 4, i, j);
			CreatePiece(ChessPieceType.Bishop, 5, i, j);
			CreatePiece(ChessPieceType.Knight, 6, i, j);
			CreatePiece(ChessPieceType.Rook, 7, i, j);
			
			i = 7;
			j = -1;
			
			CreatePiece(ChessPieceType.Rook, 0, i, j);
			CreatePiece(ChessPieceType.Knight, 1, i, j);
			CreatePiece(ChessPieceType.Bishop, 2, i, j);
			CreatePiece(ChessPieceType.Queen, 3, i, j);
			CreatePiece(ChessPieceType.King, 4, i, j);
			CreatePiece(ChessPieceType.Bishop, 5, i, j);
			CreatePiece(ChessPieceType.Knight, 6, i, j);
			CreatePiece(ChessPieceType.Rook, 7, i, j);
		}
		
		/// <summary>
		/// Spawns one piece on square (_posX, _posY) from the side's model set and registers it in
		/// PieceController.list and _boardPieces. The char from getPieceChar is lowercase and is
		/// uppercased for white, as in FEN, so a white knight gets 'N'. Black pieces are turned 180
		/// degrees about the vertical axis.
		/// </summary>
		void CreatePiece(ChessPieceType _pieceType, int _posX, int _posY, int _playerTag) {
			char pieceC = getPieceChar(_pieceType);
			
			//create game object
			GameObject piece = null;
			int typeInt = (int)_pieceType;
			
			PieceModel pieceM;
			if(_playerTag == 1)
			{
				pieceM = this.wi;
			}
			else
			{
				pieceM = this.bi;
			}

			switch (_pieceType)
			{
				case ChessPieceType.Rook:
					piece = modelList[getModelIndex(pieceM)].rook;
					break;
				case ChessPieceType.Knight:
					piece = modelList[getModelIndex(pieceM)].knight;
					break;
				case ChessPieceType.Bishop:
					piece = modelList[getModelIndex(pieceM)].bishop;
					break;
				case ChessPieceType.Queen:
					piece = modelList[getModelIndex(pieceM)].queen;
					break;
				case ChessPieceType.King:
					piece = modelList[getModelIndex(pieceM)].king;
					break;
				case ChessPieceType.Pawn:
					piece = modelList[getModelIndex(pieceM)].pawn;

					break;
				default:
					break;
			}
			
			piece = Instantiate(piece, new Vector3(_posX, _pieceHeight, _posY), Quaternion.identity);
			
			piece.name = _pieceType.ToString();

			if (_playerTag == 1) {
				pieceC = char.ToUpper(pieceC);
				piece.tag = "1";
				piece.GetComponent<PieceController>().setColor(ChessPieceColor.White);
			}
			else if(_playerTag == -1) {
				piece.tag = "-1";
				piece.transform.rotation *= Quaternion.Euler(0, 180, 0);
				piece.GetComponent<PieceController>().setColor(ChessPieceColor.Black);
			}

			PieceController _pieceContr = piece.GetComponent<PieceController>();			
			_pieceContr.pieceChar = pieceC;
			_pieceContr.currentPosition = new Vector2(_posX, _posY);
			
			PieceController.list.Add(_pieceContr);
			// Positive type value for white and negative for black, e.g. a black piece stores
			// -(int)type.
			_boardPieces[_posX,_posY] = typeInt * _playerTag;
		}

		/// <summary>
		/// Opens the promotion panel aimed at the given target square.
		/// </summary>
		public void selectPromotion(Vector2 targetPos)
		{
			promotePanel.tagetPos = targetPos;
			promotePanel.showPromotePanel();
		}

		/// <summary>
		/// Selection toggle for a human. Picking the selected piece again clears it, moves both
		/// effects to the fixed point (4, -3.497, 4), resets highlights and returns to state 0.
		/// Picking another piece puts the select marker under it, highlights its paths and enters
		/// state 1. In both cases an open promotion panel is closed.
		/// </summary>
		public void SelectPiece(PieceController _PieceToSelect) {
			
			if(_PieceToSelect == SelectedPiece)
			{
				//DESELECT
				selectEffect.transform.position = new Vector3(4, -3.497f, 4);
				targetEffect.transform.position = new Vector3(4, -3.497f, 4);
				
				SelectedPiece.deselect();
				SelectedPiece = null;
				cuCon.ResetHighLight();
				
				//close promote panel
				if(promotePanel.et.IsObjectOpened())
				{
					promotePanel.et.OpenCloseObjectAnimation();
				}
				
				ChangeState(0);
			}
			else
			{
				//SELECT
				audioS.PlayOneShot(GameConfig.instance.btnSound);
				
				if(SelectedPiece)
				{
					targetEffect.transform.position = new Vector3(4, -3.497f, 4);
					SelectedPiece.deselect();
				}
				
				SelectedPiece = _PieceToSelect;
				selectEffect.transform.position = new Vector3(_PieceToSelect.currentPosition.x, -0.495f, _PieceToSelect.currentPosition.y);
				SelectedPiece.select();
				cuCon.HighLightPath();
				
				//close promote panel
				if(promotePanel.et.IsObjectOpened())
				{
					promotePanel.et.OpenCloseObjectAnimation();
				}
				
				ChangeState(1);
			}
		}

		/// <summary>
		/// The same toggle for the AI, without sound, markers or highlights.
		/// </summary>
		public void SelectPieceAI(PieceController _PieceToSelect) {

			if(_PieceToSelect == SelectedPiece)
			{
				SelectedPiece.deselect();
				SelectedPiece = null;
				ChangeState(0);
			}
			else
			{
				if(SelectedPiece)
				{
					SelectedPiece.deselect();
				}
				
				SelectedPiece = _PieceToSelect;
				SelectedPiece.select();
				
				ChangeState(1);
			}
		}
	
		/// <summary>
		/// Checks a target through _board.MovePieceTest and spawns nothing. It returns false for
		/// the current square or a rejected move. A pawn reaching row 0 or 7 raises
		/// showPromoteFlag, online only on the local player's turn.
		/// </summary>
		public bool MovePieceTest(Vector2 _coordToMove) {
			MovementResult res;
			
			Vector2 oldPiecePos = SelectedPiece.currentPosition;
			if(_coordToMove.x == oldPiecePos.x && _coordToMove.y == oldPiecePos.y)
			{
				return false;
			}
			
			res = TestMovementTest(SelectedPiece, _coordToMove);
			
			if(res.IsSuccess)
			{
				//check for promotion
				if(Char.ToUpper(SelectedPiece.pieceChar) == 'P')
				{
					//last row to promote
					if(_coordToMove.y == 7 || _coordToMove.y == 0)
					{
						if(GameConfig.instance.gameMode == GameMode.Online)
						{
							//it my turn
							if(( (activePlayer == 1) && (GameConfig.instance.myColor == ChessPieceColor.White) ) ||
							   ( (activePlayer == -1) && (GameConfig.instance.myColor == ChessPieceColor.Black) ) )
							{
								//show promote panel and sign for other player
								showPromoteFlag = true;
							}
						}
						else
						{
							//show promotion pannel
							showPromoteFlag = true;
						}
					}
				}
				
				//move is success
				return true;
			}
			else
			{
				return false;
			}
		}
		
		/// <summary>
		/// Replaces the selected pawn on its own square. The model square changes first, then the
		/// old controller leaves PieceController.list before the new piece is spawned there and
		/// selected, so the move that follows carries the promoted piece. The old object ends
		/// through deathDone.
		/// </summary>
		private void doPromotePiece(ChessPieceType _typ)
		{
			//board
			_board.promote(SelectedPiece.currentPosition, getPieceChar(_typ));
			
			//game piece
			int posX = (int)SelectedPiece.currentPosition.x;
			int posY = (int)SelectedPiece.currentPosition.y;
			int tag = SelectedPiece.colorTag;
			
			PieceController.list.Remove(SelectedPiece);
			CreatePiece(_typ, posX, posY, tag);
			SelectedPiece.deathDone();
			
			SelectedPiece = PieceController.getPiece(posX, posY);
			SelectedPiece.select();
		}

		/// <summary>
		/// Applies a move. It is ignored while the promotion panel is open or when the target is
		/// the current square. Promotion happens before the model move. Once the model accepts the
		/// move, this method updates online clocks and repetition tracking, then animates castling,
		/// a capture or a plain move.
		/// </summary>
		public void MovePiece(Vector2 _coordToMove) {

			if(promotePanel.et.IsObjectOpened())
				return;
			
			MovementResult res;
			
			Vector2 oldPiecePos = SelectedPiece.currentPosition;
			
			if(_coordToMove.x == oldPiecePos.x && _coordToMove.y == oldPiecePos.y)
			{
				return;
			}
			
			//promote
			if(Char.ToUpper(SelectedPiece.pieceChar) == 'P')
			{
				if(_coordToMove.y == 7 || _coordToMove.y == 0)
				{
					if((activePlayer == 1 && !player1AI) || (activePlayer == -1 && !player2AI))
					{
						doPromotePiece(promotePiece);
					}
					else
					{
						doPromotePiece(ChessPieceType.Queen);
					}
				}
			}
			
			//move it on chess board
			res = TestMovement(SelectedPiece, _coordToMove);
			
			// The model accepted the move; everything below keeps the scene, clocks and counters
			// in step with it.
			if(res.IsSuccess)
			{
				Debug.Log("" + moveNum + ":" + _activePlayerColor + " " + res.Move);
				
				if(GameConfig.instance.gameMode == GameMode.Online)
				{
					//it my turn
					if( (activePlayer == 1 && GameConfig.instance.myColor == ChessPieceColor.White) ||
					    (activePlayer == -1 && GameConfig.instance.myColor == ChessPieceColor.Black) )
					{
						//change to my last time
						if(timeScript.timer < 30)
						{
                			// A local clock under 30 seconds is raised to 31 before it is stopped
                			// and sent with the move.
                			timeScript.timer = 31;
							timeScript.timerInt = 31;
                			timeScript.myText.text = timeScript.timeToString(31);
						}

						//off counting
						timeScript.isMyTimeCounting = false;

						//send move
						MMessage.Send_MoveMessage(res.Move, timeScript.timerInt);
					}
					else //this move for oppo
					{
						timeScript.isOppoTimeCounting = false;
					}
				}

				// Black completes a pair, which is compared with the reversed previous pair. After
				// "E2-E4E7-E5", movePair becomes "E4-E2E5-E7", so playing those moves back raises
				// sameMoveCount, while any other pair resets it to 0. White's next move restarts
				// movePairTemp in both cases.
				if(_activePlayerColor == "B")
				{
					++moveNum;
					
					movePairTemp += res.Move;
					
					if(movePair == movePairTemp)
					{
						sameMoveCount++;

						//swtich move pair
						movePair = SwitchMove(movePairTemp);
					}
					else
					{
						sameMoveCount = 0;
						movePair = SwitchMove(movePairTemp);
						movePairTemp = string.Empty;
					}
				}
				else
				{
					movePairTemp = res.Move;
				}
				
				// A capture onto a square that the int grid shows empty is en passant; the taken
				// pawn sits behind the target, as found by enPassantToCoord.
				if(res.isCastling)
				{
					Castling(_coordToMove);
				}
				else if(res.Ate)
				{
					//this is en passant
					if(_boardPieces[(int)_coordToMove.x, (int)_coordToMove.y] == 0)
					{
						Debug.Log("En Passant eat detected");
						EatPiece(enPassantToCoord(_coordToMove), _coordToMove);
					}
					//pawn move
					else
					{
						// (-1,-1) tells EatPiece this is a normal capture.
						EatPiece(_coordToMove, new Vector2(-1,-1));
					}
				}
				else
				{
					JustMovePiece(_coordToMove);
				}
			}
			else
			{
				Debug.LogWarning("INVALID MOVE: " + res.Move + " - " + res.Description);
			}
		}

		/// <summary>
		/// Swaps source and target in both moves of a ten-character pair string: characters 0-1
		/// with 3-4 and 5-6 with 8-9, with '-' at positions 2 and 7. A shorter string throws
		/// IndexOutOfRangeException.
		/// </summary>
		private string SwitchMove(string move)
		{
			char[] ch = move.ToCharArray();
			return ch[3] + "" + ch[4] + "-" + ch[0] + "" + ch[1] + ch[8] + ch[9] + "-" + ch[5] + ch[6];
		}

		/// <summary>
		/// The grid value and controller position move to the target before the walk animation
		/// starts.
		/// </summary>
		private void JustMovePiece(Vector2 _coordToMove)
		{
			Vector2 oldPiecePos = SelectedPiece.currentPosition;
			_boardPieces[(int)_coordToMove.x,(int)_coordToMove.y] = _boardPieces[(int)oldPiecePos.x, (int)oldPiecePos.y];
			_boardPieces[(int)oldPiecePos.x, (int)oldPiecePos.y] = 0;
			
			SelectedPiece.currentPosition = _coordToMove;
			
			SelectedPiece.walkTo(_coordToMove, true);
		}
		
		/// <summary>
		/// Moves the rook and then the king for a castling move the model has accepted. The rook
		/// starts in the corner on the side the king travels to and ends next to the king's target
		/// on the inner side: king (4,0) to (6,0) moves the rook from (7,0) to (5,0), and king to
		/// (2,0) moves it from (0,0) to (3,0). Only the king's walk passes true.
		/// </summary>
		private void Castling(Vector2 _coordMove)
		{
			Vector2 oldPiecePos = SelectedPiece.currentPosition;
			
			//rook
			Vector2 rookOldPos = new Vector2(0, oldPiecePos.y), rookNewPos = _coordMove;
			
			//queen side rook
			if(_coordMove.x < oldPiecePos.x)
			{
				rookOldPos.x = 0;
				rookNewPos.x++;
			}
			//king side rook
			else
			{
				rookOldPos.x = 7;
				rookNewPos.x--;
			}
			
			PieceController rookPiece = PieceController.getPiece(rookOldPos);
			_boardPieces[(int)rookNewPos.x,(int)rookNewPos.y] = _boardPieces[(int)rookOldPos.x, (int)rookOldPos.y];
			_boardPieces[(int)rookOldPos.x, (int)rookOldPos.y] = 0;
			rookPiece.currentPosition = rookNewPos;
			rookPiece.walkTo(rookNewPos, false);
			
			//king
			_boardPieces[(int)_coordMove.x,(int)_coordMove.y] = _boardPieces[(int)oldPiecePos.x, (int)oldPiecePos.y];
			_boardPieces[(int)oldPiecePos.x, (int)oldPiecePos.y] = 0;
			SelectedPiece.currentPosition = _coordMove;
			
			SelectedPiece.walkTo(_coordMove, true);
		}
		
		/// <summary>
		/// Stops both clocks, blocks input, records the total time and result, then enables the
		/// game over panel. That panel's Start reads g_result, moveNum and gameTime, so they are
		/// set before activation.
		/// </summary>
		public void doEndGame(EndGame inf)
		{
			//disable time print
			timeScript.isMyTimeCounting = false;
			timeScript.isOppoTimeCounting = false;
			//lock game
			allowSelect = false;

			//check game time
			gameTime = (int)Time.time - startTime;
			
			//change game result
			g_result = inf;
			
			//loggger
			switch(inf)
			{
				case EndGame.BlackWin:
					Toast.showTextDebug("BlackWin");
					break;
						
				case EndGame.WhiteWin:
					Toast.showTextDebug("WhiteWin");
					break;
						
				case EndGame.DrawGame:
					Toast.showTextDebug("DrawGame");
					break;
			}

			gameOver.gameObject.SetActive(true);
		}
		
		/// <summary>
		/// The local player gives up: the opponent is told through MMessage and the other colour
		/// wins.
		/// </summary>
		public void Resign()
		{
			//send resign to other
			MMessage.Send_ResignMessage();
			
			//make game over flag
			if(GameConfig.instance.myColor == ChessPieceColor.White)
			{
				g_result = EndGame.BlackWin;
			}
			else
			{
				g_result = EndGame.WhiteWin;
			}

			//end game
			doEndGame(g_result);
		}

		/// <summary>
		/// The opponent resigned, so the local colour wins.
		/// </summary>
		public void OppoResign()
		{
			//make game over flag
			if(GameConfig.instance.myColor == ChessPieceColor.White)
			{
				g_result = EndGame.WhiteWin;
			}
			else
			{
				g_result = EndGame.BlackWin;
			}

			//end game
			doEndGame(g_result);
		}

		/// <summary>
		/// Finishes the turn of the piece that just moved. It marks that piece's square, clears the
		/// selection, flips activePlayer and reads check and mate from _board. Mate ends with
		/// _board.endGameInfo, and a sameMoveCount of 3 ends in a draw. Otherwise it gives turn
		/// feedback by mode, refreshes the FEN, saves history outside online play, and either
		/// starts gameAI or reopens input and runs the hidden AI if it is active.
		/// </summary>
		public void endMove()
		{
			//hide indi
			checkIndi.SetActive(false);
			
			//print last move
			lastMoveEffect.position = new Vector3(SelectedPiece.currentPosition.x, -0.495f, SelectedPiece.currentPosition.y);
			
			SelectedPiece = null;
			ChangeState(0);

			//switch player move
			activePlayer = -activePlayer;

			if(activePlayer == 1)
			{
				_activePlayerColor = "W";
			}
			else
			{
				_activePlayerColor = "B";
			}

			//king in check?
			kingInCheck = _board.kingInCheck;

			//check end game
			checkMate = _board.checkMate;
			
			//end game, checkmate
			if(checkMate)
			{
				Debug.Log("END GAME");
				
				//change games status
				doEndGame(_board.endGameInfo);
			}
			//end game, count king check
			else if(sameMoveCount >= 3)
			{
				Debug.Log("END GAME");
				doEndGame(EndGame.DrawGame);
			}
			//continue this game
			else
			{
				//on/off time count
				if(GameConfig.instance.gameMode == GameMode.Online)
				{
					// Online and AI modes show the check indicator, play the sound and call
					// PC.ShowDPad only on the local player's turn; two-player mode does so on
					// every turn.
					if( (activePlayer == 1 && GameConfig.instance.myColor == ChessPieceColor.White) ||
					    (activePlayer == -1 && GameConfig.instance.myColor == ChessPieceColor.Black) )
					{
						//my time
						timeScript.isMyTimeCounting = true;
						
						//my indi
						if(kingInCheck)
							checkIndi.SetActive(true);

						//sound
						GameConfig.instance.audioS.PlayOneShot(myTurnSound);
						
						//dpad
						if(PC.isDpad)
						{
							PC.ShowDPad();
						}
					}
					else
					{
						timeScript.isOppoTimeCounting = true;
					}
				}
				else if(GameConfig.instance.gameMode == GameMode.AI)
				{
					//my turn
					if( (activePlayer == 1 && GameConfig.instance.myColor == ChessPieceColor.White) ||
					    (activePlayer == -1 && GameConfig.instance.myColor == ChessPieceColor.Black) )
					{
						//my indi
						if(kingInCheck)
							checkIndi.SetActive(true);

						//sound
						GameConfig.instance.audioS.PlayOneShot(myTurnSound);
						
						//dpad
						if(PC.isDpad)
						{
							PC.ShowDPad();
						}
					}
				}
				else if(GameConfig.instance.gameMode == GameMode.TwoPlayers)
				{
					//my indi
					if(kingInCheck)
						checkIndi.SetActive(true);

					//sound
					GameConfig.instance.audioS.PlayOneShot(myTurnSound);
					
					//dpad
					if(PC.isDpad)
					{
						PC.ShowDPad();
					}
				}
				
				//next play
				fenString = _board.toFEN();
				//preview board on text
				fenText.text = fenString;
				
				//save history
				if(GameConfig.instance.gameMode != GameMode.Online)
				{
					saveHistory();
				}
				
				//call AI to play
				if( (activePlayer == 1 && player1AI) ||
				    (activePlayer == -1 && player2AI))
				{
					//sameMove*2 + 1 = real move
					if(sameMoveCount >= 1)
					{
						// While a repetition is counted, each AI turn raises the depth by one and
						// wraps past 3 to 1, so 1 becomes 2 and 3 becomes 1. Once the count
						// resets, the configured depth returns.
						gameAI.deep += 1;
						if(gameAI.deep > 3)
						{
							gameAI.deep = 1;
						}
					}
					else if(gameAI.deep != AIDeep)
					{
						gameAI.deep = AIDeep;
					}
					
					gameAI.doAI();
				}
				else //allow to select only when no AI
				{
					allowSelect = true;
					
					if(hiddenAI != null && hiddenAI.isActive)
					{
						hiddenAI.doAI();
					}
				}
			}
		}

		/// <summary>
		/// Captures the piece at _coordToEat. The victim leaves PieceController.list and loses its
		/// tag, then the mover takes its place in the grid. A real _coordToMove means en passant:
		/// the victim's square is cleared and the mover goes to _coordToMove instead. eat receives
		/// _coordToMove either way, which is (-1,-1) for a normal capture.
		/// </summary>
		public void EatPiece(Vector2 _coordToEat, Vector2 _coordToMove) {
			Vector2 oldPiecePos = SelectedPiece.currentPosition;
			
			//board
			PieceController pieceToEat = PieceController.getPiece(_coordToEat);
			PieceController.list.Remove(pieceToEat);
			
			pieceToEat.gameObject.tag = "Untagged";
			
			//en passant
			if(_coordToMove.x != -1)
			{
				SelectedPiece.currentPosition = _coordToMove;
				
				//clear old piece pos
				_boardPieces[(int)_coordToEat.x,(int)_coordToEat.y] = 0;
				_boardPieces[(int)_coordToMove.x,(int)_coordToMove.y] = _boardPieces[(int)oldPiecePos.x, (int)oldPiecePos.y];
				_boardPieces[(int)oldPiecePos.x, (int)oldPiecePos.y] = 0;

				SelectedPiece.eat(pieceToEat, _coordToMove);
			}
			//normal
			else
			{
				SelectedPiece.currentPosition = _coordToEat;
				_boardPieces[(int)_coordToEat.x,(int)_coordToEat.y] = _boardPieces[(int)oldPiecePos.x, (int)oldPiecePos.y];
				_boardPieces[(int)oldPiecePos.x, (int)oldPiecePos.y] = 0;

				SelectedPiece.eat(pieceToEat, _coordToMove);
			}
		}

		/// <summary>
		/// Converts board squares to algebraic ones for _board.MovePiece: x through getColumn and y
		/// plus one, so (4,1) becomes E2. TestMovementTest does the same for MovePieceTest.
		/// </summary>
		private MovementResult TestMovement(PieceController _SelectedPiece, Vector2 _coordToMove)
		{
			return _board.MovePiece(getColumn(_SelectedPiece.currentPosition.x), (int)_SelectedPiece.currentPosition.y + 1,
			getColumn(_coordToMove.x), (int)_coordToMove.y + 1);
		}

		private MovementResult TestMovementTest(PieceController _SelectedPiece, Vector2 _coordToMove)
		{
			return _board.MovePieceTest(getColumn(_SelectedPiece.currentPosition.x), (int)_SelectedPiece.currentPosition.y + 1,
			getColumn(_coordToMove.x), (int)_coordToMove.y + 1);
		}
		
		public void ChangeState(int _newState) {
			gameState = _newState;
		}
		
		/// <summary>
		/// Maps x 0 to 6 to 'A' to 'G'; any other value, 7 or out of range, gives 'H'. Fractions
		/// are truncated first.
		/// </summary>
		public static char getColumn(float x)
		{
			int posx = (int)x;
			switch(posx)
			{
				case 0:
					return 'A';
				
				case 1:
					return 'B';
				
				case 2:
					return 'C';
				
				case 3:
					return 'D';
				
				case 4:
					return 'E';
				
				case 5:
					return 'F';
				
				case 6:
					return 'G';
				
				default:
					return 'H';
			}
		}
	
		/// <summary>
		/// Lowercase letter per type, as FEN writes black pieces; any other value gives '-'.
		/// </summary>
		public static char getPieceChar(ChessPieceType ptype)
		{
			switch(ptype)
			{
				case ChessPieceType.Bishop:
					return 'b';
				
				case ChessPieceType.King:
					return 'k';
				
				case ChessPieceType.Knight:
					return 'n';
				
				case ChessPieceType.Pawn:
					return 'p';
				
				case ChessPieceType.Queen:
					return 'q';
				
				case ChessPieceType.Rook:
					return 'r';
				
				default:
					return '-';
			}
		}

		/// <summary>
		/// Index into modelList for each model value; unlisted values share index 0 with BB.
		/// </summary>
		public static int getModelIndex(PieceModel pmodel)
		{
			switch(pmodel)
			{
				case PieceModel.BB:
					return 0;
				case PieceModel.DW:
					return 1;
				case PieceModel.SK:
					return 2;
				case PieceModel.OR:
					return 3;
				case PieceModel.GR:
					return 4;
				default:
					return 0;
			}
		}
		
		/// <summary>
		/// Square of the pawn taken en passant, one row behind the target from the mover's side.
		/// White landing on (3,5) takes (3,4); black landing on (3,2) takes (3,3).
		/// </summary>
		public Vector2 enPassantToCoord(Vector2 _coordToMove)
		{
			Vector2 pieceCoord = new Vector2(_coordToMove.x, 0);
			
			//down the enemy
			if(activePlayer == 1)
			{
				pieceCoord.y = _coordToMove.y - 1;
			}
			//up
			else
			{
				pieceCoord.y = _coordToMove.y + 1;
			}
			
			return pieceCoord;
		}

		//string FEN " w": _activePlayer = 1, " b" : _activePlayer = -1
		public ChessColor getActiveColor()
		{
			return (this.activePlayer == 1) ? ChessColor.White : ChessColor.Black;
		}
	}
