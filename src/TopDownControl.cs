/*
 * Toggles the main camera between its normal perspective view and an orthographic top-down view.
 * It saves the camera's local pose into currentPos and restores it on the second click. Online
 * black players get the topDownPosB pose instead.
 */
using UnityEngine;
using UnityEngine.UI;
public class TopDownControl : MonoBehaviour {
	public Camera mainCamera;
	public Transform currentPos;
	public Transform topDownPos;
	public Transform topDownPosB;
	public CameraCore camCoreScript;
	public PinchZoom camZoomScript;
	public Button iconButton;
	private bool isTopDown;
	private bool lastFootIcoStatus;

	public void TopDownClick () {
		GameConfig.ButtonClickSound();
		if (!isTopDown) {
			currentPos.localPosition = mainCamera.transform.localPosition;
			currentPos.localRotation = mainCamera.transform.localRotation;
			mainCamera.transform.position = topDownPos.position;
			mainCamera.transform.rotation = topDownPos.rotation;
			if (GameConfig.instance.gameMode == GameMode.Online && GameConfig.instance.myColor == ChessPieceColor.Black) {
				mainCamera.transform.position = topDownPosB.position;
				mainCamera.transform.rotation = topDownPosB.rotation;
			}
			mainCamera.orthographic = true;
			mainCamera.nearClipPlane = -1;
			// The orbit and zoom scripts are turned off so they cannot move the camera away from
			// the top-down pose.
			camCoreScript.enabled = false;
			// The icon camera is hidden in top-down and shown again on return only if it was
			// showing before; the icon button stays disabled meanwhile.
			lastFootIcoStatus = camZoomScript.showing;
			if (lastFootIcoStatus) {
				camZoomScript.showHideFootIco ();
			}
			camZoomScript.enabled = false;
			iconButton.interactable = false;
			isTopDown = true;
		} else {
			
			mainCamera.transform.localPosition = currentPos.localPosition;
			mainCamera.transform.localRotation = currentPos.localRotation;
			mainCamera.orthographic = false;
			mainCamera.nearClipPlane = 0.3f;
			camCoreScript.enabled = true;
			camZoomScript.enabled = true;
			if (lastFootIcoStatus) {
				camZoomScript.showHideFootIco ();
			}
			iconButton.interactable = true;
			isTopDown = false;
		}
	}
}
