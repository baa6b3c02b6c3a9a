/*
 * Shows two countdown clocks, one for the local player and one for the opponent. Only one clock
 * ticks per frame, and the local clock takes priority when both flags are set. The text is rebuilt
 * only when the whole-second value changes, and updateOppoTime can overwrite the opponent's clock
 * from outside.
 */
using UnityEngine;
using UnityEngine.UI;

public class TimerPanel : MonoBehaviour {
	public Text oppoText;
	public Text myText;
	public Text title;
	public Color normalColor;
	public Color disableColor;
	public Color dangerColor;
	public Color yourTurnColor;
	public float timer = 180;
	public int timerInt = 180;
	public float oppoTimer = 180;
	public int oppoTimerInt = 180;
	public bool isMyTimeCounting;
	public bool isOppoTimeCounting;
	public AudioClip tickSound;
	// Update is called once per frame
	void Update () {
		if (isMyTimeCounting) {
			title.color = yourTurnColor;
			title.text = "your turn";
			timer = Mathf.Max (timer - Time.deltaTime, 0f);
			if (timer <= 10F) {
				myText.color = dangerColor;
				// When the local clock reaches zero the game is resigned through GameManager.
				if (timer <= 0 ) {
					GameManager.instance.Resign ();
				}
			} else {
				myText.color = normalColor;
			}
			if(timerInt != ((int)timer)){
				timerInt = (int)timer;
				myText.text = timeToString(timerInt);
				// The tick sound plays once per second for the last ten seconds.
				if (timerInt < 10) {
					GameConfig.instance.audioS.PlayOneShot (tickSound);
				}
			}
		} else if(isOppoTimeCounting) {
			title.color = normalColor;
			title.text = "waiting";
			myText.color = disableColor;
			oppoTimer = Mathf.Max (oppoTimer - Time.deltaTime, 0f);
			if (oppoTimer <= 10f) {
				oppoText.color = dangerColor;
			} else {
				oppoText.color = normalColor;
			}
			if(oppoTimerInt != ((int)oppoTimer)){
				oppoTimerInt = (int)oppoTimer;
				oppoText.text = timeToString(oppoTimerInt);
			}
		} else {
			myText.color = disableColor;
			oppoText.color = disableColor;
		}
	}

	public string timeToString(int t){
		// For example, 125 gives m 2 and s 5, returned as "2:05".
		int m = t / 60;
		int s = t - m * 60;
		if (s < 10) {
			return m + ":0" + s;
		} else {
			return m + ":" + s;
		}
	}

	public void updateOppoTime(int uTime){
		oppoTimerInt = uTime;
		oppoTimer = uTime;
		if (oppoTimer <= 10f) {
			oppoText.color = dangerColor;
		} else {
			oppoText.color = normalColor;
		}
		oppoText.text = timeToString(oppoTimerInt);
	}
}
