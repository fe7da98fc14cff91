/*
 * Chases the victim object and destroys itself once close enough. Each frame it turns toward the
 * victim, then moves. In smooth mode it eases its rotation and walks along its own facing.
 * Otherwise it faces the victim at once and steps straight at it.
 */
using UnityEngine;

[System.Serializable]
public class preciseMover : MonoBehaviour {

	private float speed = 1.5f;
	private float minDistanceToExplode = 0.5f;
	public GameObject victim;
	public bool smoothFollow = true;
	private float lookDelay;
	private float xVelocity;
	private float zVelocity;
	
	private bool isDead;
	
	public Transform motherHolder;
	private Transform[] waypoints;
	private Vector3 moveDirection;
	private Quaternion rotation;
	
	/// <summary>
	/// Fills waypoints with the direct children of motherHolder, in hierarchy order.
	/// </summary>
	public void Awake () {
		var x = 0;
		waypoints = new Transform[motherHolder.childCount];
		foreach (Transform o in motherHolder){
			waypoints[x++] = o;
		}
	}

	public void Start () {
		// Forces smooth mode on at start, whatever value is set in the inspector.
		smoothFollow = true;
		lookDelay = 2;
		isDead = false;
	}
	
	public void Update () {
		lookAtVictim();
		followVictim();
		
		// The check uses squared distance, so 0.5 means a true distance of about 0.71 units.
		// isDead makes sure explode runs only once.
		if ((transform.position - victim.transform.position).sqrMagnitude <= minDistanceToExplode && isDead == false){
			isDead = true;
			explode();
		}
	}


	public void followVictim () {

		if ( smoothFollow == true ) {
			// Moves along the object's own forward axis, not toward the victim. It only closes in
			// as far as the slerp turns it.
			transform.Translate (Vector3.forward * Time.deltaTime * speed );
		} else {
			moveDirection = victim.transform.position - transform.position;
			// Normalising keeps the speed at 1.5 units per second, whatever the distance.
			moveDirection = moveDirection.normalized * Time.deltaTime * speed;
			transform.position = transform.position + moveDirection;
		}        
	}

	public void lookAtVictim () {
		if ( smoothFollow == true ) {
			rotation = Quaternion.LookRotation( victim.transform.position - transform.position );
			// With lookDelay 2, each frame covers about 2 × deltaTime of the remaining turn. At 60
			// fps that is roughly 3%.
			transform.rotation = Quaternion.Slerp( transform.rotation , rotation , Time.deltaTime * lookDelay );
		} else {
			transform.LookAt( victim.transform );
		}
	}
	
	public void explode(){
		print("Got Ya");
		Destroy(this.gameObject);
	}
}
