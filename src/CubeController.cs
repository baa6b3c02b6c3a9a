/*
 * Builds the 8 by 8 board of tiles and marks squares as reachable by putting their tiles on layer
 * 10. Which squares count is decided by asking GameManager.MovePieceTest about each square in
 * turn.
 */
using UnityEngine;

public class CubeController : MonoBehaviour {

    public GameObject CubeDark;
    public GameObject CubeLight;
    public GameManager _GameManager;

    public GameObject[,] cubeList = new GameObject[8, 8];

    void Start() {
        for (int i = 0; i < 8; i++) {
            for (int j = 0; j < 8; j++) {
                // Tiles whose coordinates add up to an even number are dark, so (0, 0) is dark and
                // (0, 1) is light. Tile (i, j) sits at x = i, z = j, at height -1.
                if ((i + j) % 2 == 0) {
                    cubeList[i, j] = Instantiate(CubeDark, new Vector3(i, -1, j), Quaternion.identity);
                }
                else {
                    cubeList[i, j] = Instantiate(CubeLight, new Vector3(i, -1, j), Quaternion.identity);
                }
            }
        }
    }

    public bool isHighlighted(Vector2 target) {
        // The cast truncates float coordinates, and values outside 0 to 7 throw
        // IndexOutOfRangeException.
        return cubeList[(int)target.x, (int)target.y].layer == 10;
    }

    public bool isHighlighted(int x, int y) {
        return cubeList[x, y].layer == 10;
    }

    public void ResetHighLight() {
        for (int i = 0; i < 8; i++) {
            for (int j = 0; j < 8; j++) {
                if (cubeList[i, j].layer != 0) {
                    cubeList[i, j].layer = 0;
                }
            }
        }
        _GameManager.showPromoteFlag = false;
    }

    public void HighLightPath() {
        // Earlier marks are cleared first, so only the squares passing the current test stay on
        // layer 10.
        ResetHighLight();
        for (int i = 0; i < 8; i++) {
            for (int j = 0; j < 8; j++) {
                if (_GameManager.MovePieceTest(new Vector2(i, j))) {
                    cubeList[i, j].layer = 10;
                }
            }
        }
    }
}
