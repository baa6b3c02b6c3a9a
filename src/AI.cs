using UnityEngine;

using Valil.Chess.Engine;

/// <summary>
/// Plays the computer side by asking the Valil engine for a move from the current FEN.
/// </summary>
public class AI : MonoBehaviour {

    public GameManager _GameManager;

    private ChessEngine Engine = new ChessEngine(true);

    //the depth to search tree
    public int deep = 3;

    /// <summary>
    /// Delays the search by one second so the reply does not appear instantly.
    /// </summary>
    public void doAI() {
        Invoke("doIt", 1f); //simulate thinking time
    }

    void doIt () {
        // The move string is read as coordinate notation, e.g. "e2e4": chars 0-1 are the source
        // square and 2-3 the target.
        string move = Engine.GetNextMove(_GameManager.fenString, null, deep);
        _GameManager.SelectPieceAI(PieceController.getPiece(charToCoodr(move[0], move[1])));
        _GameManager.MovePiece(charToCoodr(move[2], move[3]));
    }

    /// <summary>
    /// Maps a file letter and rank digit to board indices, e.g. ('e','4') gives (4,3); any other
    /// char gives -1 on that axis.
    /// </summary>
    public static Vector2 charToCoodr(char x, char y) {
        Vector2 recover = new Vector2(0, 0);
        switch (x) {
            case 'a':
                recover.x = 0;
                break;
            case 'b':
                recover.x = 1;
                break;
            case 'c':
                recover.x = 2;
                break;
            case 'd':
                recover.x = 3;
                break;
            case 'e':
                recover.x = 4;
                break;
            case 'f':
                recover.x = 5;
                break;
            case 'g':
                recover.x = 6;
                break;
            case 'h':
                recover.x = 7;
                break;
            default:
                recover.x = -1;
                break;
        }

        switch (y) {
            case '1':
                recover.y = 0;
                break;
            case '2':
                recover.y = 1;
                break;
            case '3':
                recover.y = 2;
                break;
            case '4':
                recover.y = 3;
                break;
            case '5':
                recover.y = 4;
                break;
            case '6':
                recover.y = 5;
                break;
            case '7':
                recover.y = 6;
                break;
            case '8':
                recover.y = 7;
                break;
            default:
                recover.y = -1;
                break;
        }
        return recover;
    }
}
