/*
 * Drives the waiting panel used during matchmaking: a wait text with cycling dots, an elapsed-time
 * counter counting up from zero, and the accept and decline buttons of an invitation panel. The
 * start, stop and hide methods only set flags and reset values. Update does the per-frame work for
 * whichever mode is on.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class WaitingCanvas : MonoBehaviour {
	public Text waitingText;
	public Text timerQuickgame;
	public float timer;
	public int timerInt;
	public GameObject pannel;
	public GameObject inviPannel;
	private float current;
	private bool isInitialazing;
	private bool isCounting;
	public float flashingStep = 0.2f;
	private int nextStep = 1;
	private string originText = string.Empty;

	public void showUp(){
		pannel.SetActive (true);
		waitingText.text = "Please wait!";
	}

	public void startInitialazing(){
		// The current text becomes the base that the dots are appended to and that each cycle
		// resets to.
		originText = waitingText.text;
		current = 0f;
		nextStep = 1;
		isInitialazing = true;
	}

	public void startCounting(){
		timer = 0f;
		timerInt = 0;
		timerQuickgame.text = timeToString (timerInt);
		isCounting = true;
	}

	public bool isTimeCounting(){
		return isCounting;
	}

	public void stopCounting(){
		isCounting = false;
		timer = 0f;
		timerInt = 0;
		timerQuickgame.text = string.Empty;
	}

	public void hideInitialazing(){
		isInitialazing = false;
		originText = string.Empty;
	}

	public void hide(){
		hideInitialazing ();
		stopCounting ();
		pannel.SetActive (false);
	}

	public void invi_Accept(){
		GameConfig.ButtonClickSound ();
		inviPannel.SetActive (false);
		showUp ();
		GameConfig.instance.doAcceptInvitation ();
	}

	public void invi_Decline(){
		GameConfig.ButtonClickSound ();
		inviPannel.SetActive (false);
		GameConfig.instance.doDeclineInvitation ();
		// Declining in scene 0 lets the splash fade in firstLoadingScript go on through its static
		// allowLoading flag.
		if (SceneManager.GetActiveScene ().buildIndex == 0) {
			firstLoadingScript.allowLoading = true;
		}
	}

	// Update is called once per frame
	void Update () {
		if (isInitialazing) {
			current += Time.deltaTime;
			// Adds at most one dot per frame, at 0.2, 0.4, 0.6 and 0.8 s with the default step.
			// At 1 s it resets to originText, so at most four dots show.
			if (current < flashingStep * 5) {
				if (current >= nextStep * flashingStep) {
					waitingText.text = waitingText.text + ".";
					nextStep ++;
				}
			} else {
				current = 0f;
				nextStep = 1;
				waitingText.text = originText;
			}
		}

		if (isCounting) {
			timer += Time.deltaTime;
			// The label is rebuilt only when the whole-second count changes; going from 59 to 60,
			// for example, gives "1:00".
			if (timerInt != ((int)timer)) {
				timerInt = (int)timer;
				timerQuickgame.text = timeToString (timerInt);
			}
		}
	}

	public void cancelButton(){
		stopCounting ();
		hideInitialazing ();
		GameConfig.instance.isFindingMatch = false;
		GameConfig.ButtonClickSound ();
		// The counter and dot animation are stopped first so Update cannot change the "Canceling"
		// text before the game is left.
		waitingText.text = "Canceling";
		GameConfig.instance.leaveGame ();
	}

	public string timeToString(int t){
		int m = t / 60;
		int s = t - m * 60;
		if (s < 10) {
			return m + ":0" + s;
		} else {
			return m + ":" + s;
		}
	}
}
