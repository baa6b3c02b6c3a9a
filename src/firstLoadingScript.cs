/*
 * A splash screen that fades an image in to full alpha and back out, then loads scene 1; the
 * static allowLoading flag pauses it while false.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class firstLoadingScript : MonoBehaviour {
	public Image gsGame;
	public float Speed;
	private float startA;
	private bool max;
	public static bool allowLoading = true;
	// Use this for initialization
	void Start () {
		// Counts launches; the -1 default makes the first launch store 0.
		PlayerPrefs.SetInt ("PlayTime", PlayerPrefs.GetInt ("PlayTime", -1) + 1);
		gsGame.color = new Color32 (255, 255, 255, 0);
	}
	
	// Update is called once per frame
	void Update () {
		if (!allowLoading) {
			return;
		}
		if (!max) {
			// Speed is in alpha units per second, so a value of 255 takes one second to fade in
			// and one second to fade out.
			startA += Speed * Time.deltaTime;
			if (startA >= 255) {
				startA = 255;
				max = true;
			}
			gsGame.color = new Color32 (255, 255, 255, (byte)startA);
		} else {
			startA -= Speed * Time.deltaTime;
			if (startA <= 0) {
				startA = 0;
				SceneManager.LoadScene(1);
			}else
				gsGame.color = new Color32 (255, 255, 255, (byte)startA);
			
		}
	}
}
