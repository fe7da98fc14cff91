/*
 * Keeps the screen awake and returns to the start scene on a tap on this GUI texture or on the
 * escape key.
 */
using UnityEngine;

[System.Serializable]
public class touchBackToMenu : MonoBehaviour {

	public int index;
	
	public void Start () {
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public void Update () {
		// Only the first touch is checked, and only when it has just begun.
		if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Began){
			Touch touch = Input.touches[0];
			if (guiTexture.HitTest (touch.position)){
				// A tap loads the scene only when index is 1. Escape works whatever the index.
				if (index == 1){
					Application.LoadLevel("start");
				}
			}
		}
	}
	
	public void LateUpdate() {
		if (Input.GetKeyDown("escape")){
			Application.LoadLevel("start");
		}
	}
	
}
