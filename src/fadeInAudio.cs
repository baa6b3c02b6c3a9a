using UnityEngine;
public class fadeInAudio : MonoBehaviour {
	public AudioSource audioS;
	public float volTemp;
	public float maxVol = 0.7f;
	public float speed = 0.1f;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		// Raises volume by speed per second until maxVol. The last step may pass maxVol slightly.
		if (volTemp < maxVol) {
			volTemp += Time.deltaTime * speed;
			audioS.volume = volTemp;
		}
	}
}
