/*
 * Checks the board camera through scripted input: each test goes back to the menu with
 * Play.ToMenu, starts an easy single-player game with NewGame, then drags, pinches or clicks. It
 * checks the RotateY pivot, the main camera and which objects are shown. The first test also quits
 * and starts a second game, to check that the rotation lock and the hidden foot icon carry over to
 * it.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// Job 12: orbit, lock, zoom, foot-icon camera and the top-down view.
/// </summary>
public class CameraTests
{
	/// <summary>
	/// The caller must be on the menu first, since the script begins with Main_Single; the result
	/// is the pivot whose localRotation the drags turn.
	/// </summary>
	static Transform NewGame()
	{
		Play.Do("click Main_Single", "click Single_Easy", "click Select", "wait 1");
		return GameObject.Find("RotateY").transform;
	}

	[Fact]
	public void DragOrbitsUntilLockedAndTheLockAndFootIconAreRemembered()
	{
		Play.ToMenu();
		Transform pivot = NewGame();
		Play.Do("drag 200 0");
		// The angle is in degrees, so a 200 drag must turn the pivot by more than 10 while
		// rotation is allowed.
		Assert.True(Quaternion.Angle(Quaternion.identity, pivot.localRotation) > 10);
		Play.Do("click allowRotateToggle", "click showHideFootIco");
		Quaternion turned = pivot.localRotation;
		Play.Do("drag 200 0");
		Assert.True(Quaternion.Angle(turned, pivot.localRotation) < 0.01f);
		Assert.False(Play.Shown("FootCamera"));

		Play.Do("click QUIT_BUTTON", "click Quit_Yes");
		pivot = NewGame();
		Play.Do("drag 200 0");
		// The lock set in the first game still holds here, so the drag leaves the pivot at
		// identity until the toggle is clicked again.
		Assert.True(Quaternion.Angle(Quaternion.identity, pivot.localRotation) < 0.01f);
		Assert.False(Play.Shown("FootCamera"));
		Play.Do("click allowRotateToggle", "drag 200 0");
		Assert.True(Quaternion.Angle(Quaternion.identity, pivot.localRotation) > 10);
	}

	[Fact]
	public void PinchZoomsAndTheTopDownViewGoesBack()
	{
		Play.ToMenu();
		NewGame();
		Transform camera = Camera.main.transform;
		Vector3 zoomIn = GameObject.Find("ZoomInMax").transform.localPosition;
		float before = Vector3.Distance(camera.localPosition, zoomIn);
		Play.Do("pinch 200");
		Vector3 zoomed = camera.localPosition;
		Assert.True(Vector3.Distance(zoomed, zoomIn) < before - 1);
		Play.Do("click TopDownClick");
		Assert.True(Camera.main.orthographic);
		Assert.False(Play.Shown("FootCamera"));
		Assert.False(GameObject.Find("showHideFootIco").GetComponent<Button>().interactable);
		Play.Do("click TopDownClick");
		Assert.False(Camera.main.orthographic);
		Assert.True(Play.Shown("FootCamera"));
		// Leaving the top-down view puts the camera back at the zoomed position, not the starting
		// one.
		Assert.True(Vector3.Distance(zoomed, camera.localPosition) < 0.01f);
	}
}
