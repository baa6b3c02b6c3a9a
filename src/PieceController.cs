/*
 * Animates one chess piece and keeps a static registry of pieces that the lookups search by
 * square, colour or piece character. A move runs as a state machine in FixedUpdate: turn toward
 * the target, walk forward until within walkDistance, snap onto the square, turn back to the
 * facing held before the move, and optionally call GameManager.endMove. A capture stops short at
 * eatDistance and plays an attack. The attack's animation events kill the captured piece and
 * resume the walk, adding a further leg for en passant.
 */
using UnityEngine;
using UnityEngine.UI;

public class PieceController : MonoBehaviour
{
	public char pieceChar;

	public Vector2 currentPosition;

	public ChessAnimator chessAnimator;

	//-----------------------------------------------------
	//MOVE
	private float speed = 1.5f;
	private float rotTime = 0.2f;
	/// <summary>
	/// Stopping radius of the current walk. It switches between closeDistance for normal steps and
	/// eatDistance for approaching a capture.
	/// </summary>
	private float walkDistance = 1;
	public float eatDistance = 1f;
	public float closeDistance = 0.15f;

	private Vector3 walkToPos;
	private Vector3 enPassantPos;
	private bool isEnPassant = false;

	private bool isWalk = false;
	private bool isRotate = false;
	/// <summary>
	/// Set when a walk finishes, so that the next completed turn is the final one: it may call
	/// endMove instead of starting another walk.
	/// </summary>
	private bool isDone = false;
	private bool isEat = false;

	private Quaternion lastRot;
	private Quaternion fromRot;
	private Quaternion toRot;
	private float startTime;

	private bool isCallEndMove = false;

	private PieceController eat_pc = null;

	//--------------------------------------------------------
	public SpriteRenderer symbol = null;
	public Sprite symbolSpriteB;

	public int colorTag = 1; //1 = white; -1 = black;

	public static System.Collections.Generic.List<PieceController> list = 
		new System.Collections.Generic.List<PieceController>();

	void Start () 
	{
	}

	void FixedUpdate()
	{
		if (isRotate)
		{
			// The Slerp fraction grows with elapsed time over rotTime. With rotTime 0.2, a turn
			// started 0.1 s ago is halfway. Within 5 degrees the turn snaps exactly to its target.
			transform.rotation = Quaternion.Slerp (fromRot, toRot, (Time.time - startTime)/rotTime);

			if (Quaternion.Angle (transform.rotation, toRot) < 5)
			{
				transform.rotation = toRot;
				isRotate = false;

				if (!isDone)
				{
					isWalk = true;
					chessAnimator.playWalk ();
				}
				else
				{
					isDone = false;
					if (isCallEndMove)
						GameManager.instance.endMove ();
				}
			}
		}

		if (isWalk)
		{
			// The piece advances along its own forward axis at 1.5 units per second. With
			// closeDistance 0.15 it stops within 0.15 units and then snaps onto the exact square.
			if (Vector3.Distance (walkToPos, transform.position) < walkDistance)
			{
				isWalk = false;
				isDone = true;
				chessAnimator.playIdle ();

				// A capture approach does not snap. The attack animation takes over, and its
				// attackDone event resumes movement.
				if (isEat)
				{
					attack ();
				}
				else
				{
					transform.position = walkToPos;

					startTime = Time.time;
					fromRot = transform.rotation;
					toRot = lastRot;
					isRotate = true;
				}
			}
			else
			{
				transform.Translate (new Vector3 (0, 0, speed * Time.deltaTime));
			}
		}
	}

	public void removeIcon()
	{
		symbol.enabled = false;
	}

	//This is called using Animation Event, at the middle of the attack.
	public void attackHit()
	{
		if (eat_pc != null)
		{
			eat_pc.chessAnimator.playDeath ();
			eat_pc.removeIcon ();
		}
		eat_pc = null;
	}

	//This is called using Animation Event, at the end of the attack.
	public void attackDone()
	{
		// From here the move always ends with endMove. The walk resumes with the short stopping
		// radius toward the captured square, or, for en passant, after a turn toward enPassantPos.
		isCallEndMove = true;
		walkDistance = closeDistance;
		isEat = false;

		if (isEnPassant)
		{
			isEnPassant = false;

			walkToPos = enPassantPos;
			isDone = false;

			startTime = Time.time;
			fromRot = transform.rotation;
			toRot = Quaternion.LookRotation (walkToPos - transform.position, Vector3.up);

			isRotate = true;
		}
		else
		{
			isWalk = true;
			chessAnimator.playWalk ();
		}
	}

	//This is called using Animation Event at the end of character death
	public void deathDone()
	{
		Destroy (gameObject);
	}

	public static void ClearPieces()
	{
		if (list != null)
		{
			for (int i = 0; i < list.Count; i++)
			{
				// Every listed piece object is destroyed and the list is replaced, so lookups find
				// nothing until pieces are added again.
				Destroy (list [i].gameObject);
			}
		}
		list = new System.Collections.Generic.List<PieceController> ();
	}

	public static PieceController getPiece(int posX, int posY)
	{
		for (int i = 0; i < list.Count; i++)
		{
			// Coordinates are compared exactly against whole numbers, and the first match in list
			// order is returned.
			if (list [i].currentPosition.x == posX && list [i].currentPosition.y == posY)
			{
				return list [i];
			}
		}
		return null;
	}

	public static PieceController getPiece(int posX, int posY, int colorTag)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list [i].currentPosition.x == posX && list [i].currentPosition.y == posY && list [i].colorTag == colorTag)
			{
				return list [i];
			}
		}
		return null;
	}

	public static PieceController getPiece(Vector2 vt)
	{
		return getPiece ((int)vt.x, (int)vt.y);
	}

	public static PieceController getPiece(char ch)
	{
		for (int i = 0; i < list.Count; i++)
		{
			if (list [i].pieceChar == ch)
			{
				return list [i];
			}
		}
		return null;
	}

	public void setColor(ChessPieceColor _color)
	{
		if (symbol == null)
			return;

		// The colour sets colorTag (-1 black, 1 white), which the colour-filtered getPiece uses.
		// The symbol turns according to the local player's colour online, or according to whether
		// player 1 is AI offline.
		if (_color == ChessPieceColor.Black)
		{
			colorTag = -1;
			symbol.color =  new Color32(255,255,255,140);
			symbol.sprite = symbolSpriteB;

			if (GameConfig.instance.gameMode == GameMode.Online)
			{
				if (GameConfig.instance.myColor == ChessPieceColor.White)
					symbol.transform.rotation = new Quaternion (-0.7f, 0, 0, -0.7f);
			}
			else if (!GameManager.instance.player1AI)
			{
				symbol.transform.rotation = new Quaternion (-0.7f, 0, 0, -0.7f);
			}
		}
		else
		{
			colorTag = 1;
			symbol.color =  new Color32(255,255,255,140);

			if (GameConfig.instance.gameMode == GameMode.Online)
			{
				if (GameConfig.instance.myColor == ChessPieceColor.Black)
					symbol.transform.rotation = new Quaternion (0, -0.7f, 0.7f, 0);
			}
			else if (GameManager.instance.player1AI)
			{
				symbol.transform.rotation = new Quaternion (0, -0.7f, 0.7f, 0);
			}
		}
	}

	public void select()
	{
		chessAnimator.playFightIdle ();
	}

	public void deselect()
	{
		chessAnimator.playIdle ();
	}

	public void attack()
	{
		chessAnimator.playAttack (char.ToUpper (pieceChar));
	}

	public void walkTo(Vector2 dest, bool isEndMove)
	{
		isEat = false;
		walkDistance = closeDistance;
		isCallEndMove = isEndMove;
		walkToPos = new Vector3 (dest.x, transform.position.y, dest.y);

		lastRot = transform.rotation;

		fromRot = lastRot;
		toRot = Quaternion.LookRotation (walkToPos - transform.position, Vector3.up);
		startTime = Time.time;

		isRotate = true;
	}

	public void eat(PieceController eatPiece, Vector2 _coordToMove)
	{
		eat_pc = eatPiece;

		isEat = true;
		walkDistance = eatDistance;

		// An x of -1 means there is no en passant square. Otherwise the attacker first strikes the
		// captured piece's square and then walks on to _coordToMove.
		if (_coordToMove.x != -1)
		{
			enPassantPos = new Vector3 (_coordToMove.x, transform.position.y, _coordToMove.y);
			isEnPassant = true;

			walkToPos = new Vector3 (eatPiece.currentPosition.x,
				transform.position.y, eatPiece.currentPosition.y);

			lastRot = transform.rotation;
			fromRot = lastRot;
			toRot = Quaternion.LookRotation (
				walkToPos - transform.position, Vector3.up);
			startTime = Time.time;

			isRotate = true;
		}
		else
		{
			walkToPos = new Vector3 (eatPiece.currentPosition.x,
				transform.position.y, eatPiece.currentPosition.y);

			lastRot = transform.rotation;
			fromRot = lastRot;
			toRot = Quaternion.LookRotation (
				walkToPos - transform.position, Vector3.up);
			startTime = Time.time;

			isRotate = true;
		}
	}
}
