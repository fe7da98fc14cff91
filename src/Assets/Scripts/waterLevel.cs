/*
 * Drives the object's rotation from the device gyroscope. It wraps the object in two new parent
 * objects. When a gyroscope exists, it tilts the inner parent and picks a correction for the
 * screen orientation. Each frame it applies the reordered attitude times that correction as the
 * local rotation.
 */
using UnityEngine;

[System.Serializable]
public class waterLevel : MonoBehaviour {
	
	[System.NonSerialized]
	public static bool gyroBool;
	private Gyroscope gyro;
	private Quaternion quatMult;
	private Quaternion quatMap;

	public void Awake () {
		// The new grandparent takes the old parent's place, so the object keeps its spot in the
		// hierarchy.
		var originalParent = transform.parent;
		
		var camParent = new GameObject("camParent");
		camParent.transform.position = transform.position;
		transform.parent = camParent.transform;

		var camGrandParent = new GameObject("camGrandParent");
		camGrandParent.transform.position = transform.position;
		camParent.transform.parent = camGrandParent.transform;
		camGrandParent.transform.parent = originalParent;
		
		gyroBool = SystemInfo.supportsGyroscope;
		
		if (gyroBool){
			gyro = Input.gyro;
			gyro.enabled = true;
			
			// Pitches the inner parent -90 degrees about x. The gyro rotation is then applied
			// beneath this tilt.
			camParent.transform.eulerAngles = new Vector3(-90,0,0);
			
			if(Screen.orientation == ScreenOrientation.LandscapeLeft){
				// The 0.7071 pairs give quarter turns about z in opposite directions. Portrait is
				// identity, and upside-down is a half turn.
				quatMult = new Quaternion(0,0,0.7071f,-0.7071f);
			}else if(Screen.orientation == ScreenOrientation.LandscapeRight){
				quatMult = new Quaternion(0,0,-0.7071f,-0.7071f);
			}else if(Screen.orientation == ScreenOrientation.Portrait){
				quatMult = new Quaternion(0,0,0,1);
			}else if (Screen.orientation == ScreenOrientation.PortraitUpsideDown){
				quatMult = new Quaternion(0,0,1,0);
			}
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
	}

	public void Update () {
		if (gyroBool){
			// Puts attitude w in the x slot, x in y, y in z and z in w.
			quatMap = new Quaternion(gyro.attitude.w, gyro.attitude.x, gyro.attitude.y, gyro.attitude.z);
		 	transform.localRotation = quatMap * quatMult;
		}
	}
}
