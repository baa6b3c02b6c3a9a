using UnityEngine;

/// <summary>
/// The six prefabs of one piece set, one entry of GameManager.modelList.
/// </summary>
[System.Serializable]
public class PiecePrefabList
{
	public GameObject pawn;
	public GameObject rook;
	public GameObject knight;
	public GameObject bishop;
	public GameObject queen;
	public GameObject king;
}
