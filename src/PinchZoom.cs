/*
 * Moves the camera along its local z axis with a two-finger pinch and keeps it between the
 * zoomInMax and zoomOutMax markers. It also toggles a separate icon camera, whose visibility is
 * saved in PlayerPrefs under "footIco".
 */
using UnityEngine;

public class PinchZoom : MonoBehaviour {
	public Transform zoomInMax;
	public Transform zoomOutMax;
	public GameObject IcoCamera;
	public float zoomSpeed = 0.2f;
	public float zoomSpeedIOS = 0.1f;
	public float zoomMin = -55f;
	public float zoomMax = -5f;
	public bool showing = true;
	// Use this for initialization
	void Start () {
		// A stored -1 means the icon was hidden; one toggle call hides it, given that showing
		// starts true.
		if (PlayerPrefs.GetInt ("footIco", 1) != 1) {
			showHideFootIco ();
		}
	}

	// Update is called once per frame
	void Update () {
		if (Input.touchCount == 2) {
			// Outside the allowed y/z range the camera snaps to whichever limit is closer and
			// ignores the pinch for that frame.
			if (transform.localPosition.y > zoomOutMax.localPosition.y || transform.localPosition.y < zoomInMax.localPosition.y || transform.localPosition.z < zoomOutMax.localPosition.z || transform.localPosition.z > zoomInMax.localPosition.z) {
				if (Vector3.Distance (transform.localPosition, zoomOutMax.localPosition) < Vector3.Distance (transform.localPosition, zoomInMax.localPosition)) {
					transform.localPosition = zoomOutMax.localPosition;
				} else {
					transform.localPosition = zoomInMax.localPosition;
				}
            } else {
				Touch touchZero = Input.GetTouch (0);
				Touch touchOne = Input.GetTouch (1);

				Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
				Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

				float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
				float currentMagnitude = (touchZero.position - touchOne.position).magnitude;


				// Fingers moving apart make this negative, so Translate moves forward along local
				// z; a gap growing from 200 to 250 pixels gives -50, a move of +50 times
				// deltaTime.
				float difference = prevMagnitude - currentMagnitude;


				transform.Translate (new Vector3 (0f, 0f, -difference * Time.deltaTime));
			}
		}
	}

	public void showHideFootIco(){
		GameConfig.ButtonClickSound();
		if (showing) {
			IcoCamera.SetActive (false);
			showing = false;
			PlayerPrefs.SetInt ("footIco", -1);
		} else {
			IcoCamera.SetActive (true);
			showing = true;
			PlayerPrefs.SetInt ("footIco", 1);
		}
	}
}
