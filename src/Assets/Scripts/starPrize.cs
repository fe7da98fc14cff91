/*
 * Animates a prize star toward a fixed point and shows the shared static point value on a child
 * text mesh. Update starts animate every frame. Once near the destination, the star grows, fades
 * and is scheduled for removal. Update keeps its x and z scale capped.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class starPrize : MonoBehaviour {

	[System.NonSerialized]
	public static int point;
	public GameObject child3DText;
	private Vector3 destination = new Vector3(0, 1, 1.3f);
	private Vector3 startingPos;
	private float startTime;

	public void Start () {
		startingPos = transform.position;
		startTime = Time.time;
		
		// Update 3D Text
		child3DText.GetComponent<TextMesh>().text = point.ToString();
		
	}

	public void Update () {
		StartCoroutine(animate());
		
		// Max Size
		if (transform.localScale.x > 3.3f){
			// When x passes 3.3, both x and z are set to 3.3, even if z was still smaller.
			var scaleX = transform.localScale;
			scaleX.x = 3.3f;
			transform.localScale = scaleX;
			var scaleZ = transform.localScale;
			scaleZ.z = 3.3f;
			transform.localScale = scaleZ;
		}
		
	}
	
	public IEnumerator animate(){
		var newPosition = transform.position;
		// The elapsed seconds are the SmoothStep parameter, and SmoothStep clamps it. So x and z
		// reach the destination one second after Start, and y is left unchanged.
		var a = Mathf.SmoothStep(startingPos.x, destination.x, (Time.time - startTime));
		newPosition.x = a;
		transform.position = newPosition;
		
		var newPosition2 = transform.position;
		var b = Mathf.SmoothStep(startingPos.z, destination.z, (Time.time - startTime));
		newPosition2.z = b;
		transform.position = newPosition2;
		
		// The distance includes y, measured to a destination at height 1.
		if (Vector3.Distance(transform.position, destination) < 2.5f){
			var scaleX = transform.localScale;
			// Grows x and z by 5 per second.
			scaleX.x = transform.localScale.x + (Time.deltaTime * 5);
			transform.localScale = scaleX;
			var scaleZ = transform.localScale;
			scaleZ.z = transform.localScale.z + (Time.deltaTime * 5);
			transform.localScale = scaleZ;
			// Only this one running copy waits 1.5 seconds. Each frame's call fades alpha by 1.5 ×
			// deltaTime and reschedules the destroy.
			yield return new WaitForSeconds(1.5f);
			var starColor = transform.renderer.material.color;
			starColor.a -= 1.5f * Time.deltaTime;
			transform.renderer.material.color = starColor;
			var textColor = child3DText.renderer.material.color;
			textColor.a -= 1.5f * Time.deltaTime;
			child3DText.renderer.material.color = textColor;
			Destroy (this.gameObject, 0.5f);
		}
	}
}
