/*
 * After the first frame ends, plays the linked tween's open/close animation once.
 */
using UnityEngine;
using System.Collections;
using Poke;

public class ActivateOnEnable : MonoBehaviour {
	
	public EasyTween EasyTweenStart;
	
	IEnumerator Start () {
		yield return new WaitForEndOfFrame();
		EasyTweenStart.OpenCloseObjectAnimation();
	}
	
}
