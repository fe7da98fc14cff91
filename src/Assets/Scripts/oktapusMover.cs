/*
 * Eases the object back and forth along z between its start and offset units beyond it. Update
 * starts move only while canCycle is set, move hands off to back, and back sets canCycle again so
 * the next cycle can begin.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class oktapusMover : MonoBehaviour {

	public float speed = 0.5f;
	public float offset = 2.5f;
	private Vector3 startingPos;
	private float newTarget;
	private bool canCycle = true;
	
	public void Awake () {
		startingPos = transform.position;
		newTarget = startingPos.z + offset;
	}
	
	public void Start () {
	
	}
	
	public void Update () {
		if (canCycle) {
			StartCoroutine(move());
			canCycle = false;
		}
	}
	
	public IEnumerator move(){
		float t = 0;
		while (t < 1){
			// With speed 0.5, t gains 0.5 per second, so each leg takes about two seconds.
			// SmoothStep clamps t at 1, so the last frame sits exactly on the end value.
			t += Time.deltaTime * speed;
			var a = Mathf.SmoothStep(startingPos.z, newTarget, t);
			var b = transform.position;
			b.z = a;
			transform.position = b;
			yield return null;
		}
		// back starts only when z equals newTarget exactly, and back re-arms canCycle only on an
		// exact return to the start.
		if (transform.position.z == newTarget) StartCoroutine(back());
	}
	
	public IEnumerator back(){
		float t = 0;
		while (t < 1){
			t += Time.deltaTime * speed;
			var a = Mathf.SmoothStep(newTarget, startingPos.z, t);
			var b = transform.position;
			b.z = a;
			transform.position = b;
			yield return null;
		}
		if (transform.position.z == startingPos.z) canCycle = true;
	}

}
