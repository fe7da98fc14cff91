/*
 * Pulses the material color. All three channels get the same value, so the color swings in step
 * between 0.3 and 1.0.
 */
using UnityEngine;

[System.Serializable]
public class selectionCircle : MonoBehaviour {

	public void Start () {
	}
	
	public void Update () {
		animateFrame();
	}
	
	public void animateFrame(){
		// PingPong over 0.7 at rate 1.1 takes about 1.27 seconds from low to high and back.
		var red = 0.3f + Mathf.PingPong(Time.time * 1.1f, 0.7f);
		var colorR = renderer.material.color;
		colorR.r = red;
		renderer.material.color = colorR;
		
		var green = 0.3f + Mathf.PingPong(Time.time * 1.1f, 0.7f);
		var colorG = renderer.material.color;
		colorG.g = green;
		renderer.material.color = colorG;
		
		var blue = 0.3f + Mathf.PingPong(Time.time * 1.1f, 0.7f);
		var colorB = renderer.material.color;
		colorB.b = blue;
		renderer.material.color = colorB;	
	}
}
