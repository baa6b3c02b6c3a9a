/*
 * A carousel for choosing a piece set. currentSelection indexes both modelList and imageList, so
 * imageList must be at least as long as modelList. previousI and nextI point at the neighbouring
 * images and wrap around the ends. The arrow handlers move the index and refresh the three images.
 * Select stores the choice in the shared GameConfig and then, depending on the game mode, starts
 * the game by activating gm, waits for the second player's pick, or just closes the panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PieceSelection : MonoBehaviour {
	public Sprite[] imageList;
	public PieceModel[] modelList;
	public int currentSelection;
	private int previousI;
	private int nextI;
	public Image currentImage;
	public Image preImage;
	public Image nextImage;
	public Text title;
	public GameObject gm;

	public void Select(){
		GameConfig.ButtonClickSound();
		if (GameConfig.instance != null) {
			if (GameConfig.instance.gameMode == GameMode.Single) {
				// In single-player the opponent gets a random set; Random.Range with int arguments
				// excludes the upper bound, so any index from 0 to Length-1 can come out.
				GameConfig.instance.setMyModel (modelList [currentSelection]);
				GameConfig.instance.setOppoModel (modelList[Random.Range(0, modelList.Length)]);
				StartGame ();
			}

			if (GameConfig.instance.gameMode == GameMode.TwoPlayers) {
				// While whiteModel is still OO the pick goes to the player's own model and the
				// title asks for player 2; the next call stores the opponent's pick and starts the
				// game.
				if (GameConfig.instance.whiteModel == PieceModel.OO) {
					GameConfig.instance.setMyModel (modelList [currentSelection]);
					title.text = "S e l e c t  s e t :  P l a ye r 2"; 
				} else {
					GameConfig.instance.setOppoModel (modelList [currentSelection]);
					gameObject.SetActive (false);
					StartGame ();
				}
			}

			if (GameConfig.instance.gameMode == GameMode.Online) {
				GameConfig.instance.setMyModel (modelList [currentSelection]);
				gameObject.SetActive (false);
			}
		}
	}

	void StartGame(){
		gm.SetActive (true);
		gameObject.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		previousI = currentSelection - 1;
		nextI = currentSelection + 1;

		if (currentSelection == 0) {
			previousI = modelList.Length - 1;
		} else if (currentSelection == -1) {
			currentSelection = modelList.Length - 1;
			previousI = currentSelection - 1;
		} else if (currentSelection == modelList.Length - 1) {
			nextI = 0;
		} else if (currentSelection == modelList.Length) {
			currentSelection = 0;
			nextI = 1;
		}
		setImages ();
		if (GameConfig.instance.gameMode == GameMode.Online) {
			GameConfig.instance.wc.hide ();
			GameConfig.instance.isFindingMatch = false;
		}

		AdmobMIRETRA._hideBanner ();
	}

	public void nextClick(){
		GameConfig.ButtonClickSound();
		currentSelection ++;
		previousI = currentSelection - 1;
		nextI = currentSelection + 1;

		// Example with four models: from index 3 the increment gives 4, which wraps to 0 with
		// nextI 1, while previousI stays 3 as set above.
		if (currentSelection == modelList.Length - 1) {
			nextI = 0;
		} 
		if (currentSelection == modelList.Length) {
			currentSelection = 0;
			nextI = 1;
		} 
		setImages ();
	}

	public void backClick(){
		GameConfig.ButtonClickSound();
		currentSelection --;
		previousI = currentSelection - 1;
		nextI = currentSelection + 1;

		if (currentSelection == 0) {
			previousI = modelList.Length - 1;
		} 
		if (currentSelection == -1) {
			currentSelection = modelList.Length - 1;
			previousI = currentSelection - 1;
		} 
		setImages ();
	}

	void setImages(){
		preImage.sprite = imageList [previousI];
		currentImage.sprite = imageList [currentSelection];
		nextImage.sprite = imageList [nextI];
	}
}
