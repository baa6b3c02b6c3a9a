using UnityEngine;

public class RatePanel : MonoBehaviour {
	public bool doNotAskAgain;
	/// <summary>
	/// Both Good and Bad store IsRated = 1 before opening a link.
	/// </summary>
	public void ClickGood(){
		// set check variable.
		PlayerPrefs.SetInt ("IsRated", 1);
		// link to Rate in store
		Application.OpenURL ("market://details?id=com.example.chessgame");
		gameObject.SetActive (false);
	}

	/// <summary>
	/// Closes without storing anything.
	/// </summary>
	public void ClickLater(){
		gameObject.SetActive (false);
	}

	public void ClickBad(){
		// set check variable.
		PlayerPrefs.SetInt ("IsRated", 1);
		// link to Feedback form
		Application.OpenURL ("https://docs.google.com/forms/d/e/FEEDBACK_FORM_ID/viewform");
		gameObject.SetActive (false);
	}
}
