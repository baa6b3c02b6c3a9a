/*
 * Turns the engine's reply into a move on the board. doAI waits one second before doIt runs; doIt
 * asks the engine for a move from GameManager's current FEN string at search depth deep, selects
 * the piece on the source square and moves it to the target square. charToCoord turns a file
 * letter and a rank digit into zero-based board coordinates.
 */
using UnityEngine;

using Valil.Chess.Engine;

public class AI : MonoBehaviour {

    public GameManager _GameManager;

    private ChessEngine Engine = new ChessEngine(true);

    //the depth to search tree
    public int deep = 3;

    public void doAI() {
        // Invoke finds the method by its string name, so renaming doIt stops the move without any
        // compile error.
        Invoke("doIt", 1f); //simulate thinking time
    }

    void doIt () {
        // The first four characters are read as source file, source rank, target file and target
        // rank; for "e2e4" the piece at (4, 1) is selected and sent to (4, 3).
        string move = Engine.GetNextMove(_GameManager.fenString, null, deep);
        _GameManager.SelectPieceAI(PieceController.getPiece(charToCoord(move[0], move[1])));
        _GameManager.MovePiece(charToCoord(move[2], move[3]));
    }

    /// <summary>
    /// Letters 'a' to 'h' give x 0 to 7 and digits '1' to '8' give y 0 to 7; any other character,
    /// uppercase letters included, gives -1 on that axis.
    /// </summary>
    public static Vector2 charToCoord(char x, char y) {
        Vector2 coord = new Vector2(0, 0);
        switch (x) {
            case 'a':
                coord.x = 0;
                break;
            case 'b':
                coord.x = 1;
                break;
            case 'c':
                coord.x = 2;
                break;
            case 'd':
                coord.x = 3;
                break;
            case 'e':
                coord.x = 4;
                break;
            case 'f':
                coord.x = 5;
                break;
            case 'g':
                coord.x = 6;
                break;
            case 'h':
                coord.x = 7;
                break;
            default:
                coord.x = -1;
                break;
        }

        switch (y) {
            case '1':
                coord.y = 0;
                break;
            case '2':
                coord.y = 1;
                break;
            case '3':
                coord.y = 2;
                break;
            case '4':
                coord.y = 3;
                break;
            case '5':
                coord.y = 4;
                break;
            case '6':
                coord.y = 5;
                break;
            case '7':
                coord.y = 6;
                break;
            case '8':
                coord.y = 7;
                break;
            default:
                coord.y = -1;
                break;
        }
        return coord;
    }
}
