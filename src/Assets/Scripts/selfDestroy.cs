/*
 * Removes the object 1.5 seconds after it starts.
 */
using UnityEngine;

[System.Serializable]
public class selfDestroy : MonoBehaviour {

	private float delay = 1.5f;

	public void Start () {
		Destroy (this.gameObject, delay);
	}
}
