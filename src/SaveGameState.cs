/*
 * Serializable snapshot of a GameState plus the AI level, read back by PannelManager through
 * BinaryFormatter to restore a single-player game. The fields hold only strings, numbers and
 * booleans: the last-move position is split into three floats, and _wi and _bi are cast to int.
 */
using UnityEngine;

[System.Serializable]
public class SaveGameState
{
    public string _FEN;
    public string _movePair = string.Empty;
    public string _movePairTemp = string.Empty;
    public int _sameMoveCount;
    public int _moveNum;
    public int _activePlayer;
    public int _wi;
    public int _bi;

    public bool _kingInCheck;
    public bool _player1AI;
    public bool _player2AI;
    public int _gameState;

    public float _lastMovePosX;
    public float _lastMovePosY;
    public float _lastMovePosZ;

    public string _activePlayerColor;
    public int _gameTime;
    public int _aiLevel;

    /// <summary>
    /// aiLevel comes from the caller, not from gt. On load it is cast back to AILevel.
    /// </summary>
    public SaveGameState(GameState gt, int aiLevel)
    {
        _FEN = gt._FEN;
        _movePair = gt._movePair;
        _movePairTemp = gt._movePairTemp;
        _sameMoveCount = gt._sameMoveCount;
        _moveNum = gt._moveNum;
        _activePlayer = gt._activePlayer;
        _wi = (int)gt._wi;
        _bi = (int)gt._bi;
        _kingInCheck = gt._kingInCheck;
        _player1AI = gt._player1AI;
        _player2AI = gt._player2AI;
        _gameState = gt._gameState;

        _lastMovePosX = gt._lastMovePos.x;
        _lastMovePosY = gt._lastMovePos.y;
        _lastMovePosZ = gt._lastMovePos.z;

        _activePlayerColor = gt._activePlayerColor;
        _gameTime = gt._gameTime;
        _aiLevel = aiLevel;
    }
}
