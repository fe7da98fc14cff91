/*
 * Gives the star a random starting yaw, then spins it about y.
 */
using UnityEngine;

[System.Serializable]
public class starRotator : MonoBehaviour {

	 private float speed = 60;

	 public void Start () {
	 	// The integer Range excludes its maximum, so the yaw is 0 to 89 degrees.
	 	transform.eulerAngles = new Vector3(0, Random.Range(0,90), 0);
	 }
	 
	 public void Update () {
	 	// 60 degrees per second, independent of frame rate.
	 	transform.Rotate (0,speed*Time.deltaTime,0);
	 }
}
