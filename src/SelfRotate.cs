/*
 * Spins the object each frame by per-axis degrees-per-second scaled by Time.deltaTime, independent
 * of frame rate.
 */
using UnityEngine;

public class SelfRotate : MonoBehaviour {
	
	public int degreePerSecondAroundX;
	public int degreePerSecondAroundY;
	public int degreePerSecondAroundZ;

	// Update is called once per frame
	void Update () {
		transform.Rotate (degreePerSecondAroundX*Time.deltaTime, degreePerSecondAroundY*Time.deltaTime, degreePerSecondAroundZ*Time.deltaTime);
	}
}
