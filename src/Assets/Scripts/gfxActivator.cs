/*
 * At start, reads the saved gfxEnabled preference and either activates one list of objects or
 * deactivates the other, never both.
 */
using UnityEngine;

[System.Serializable]
public class gfxActivator : MonoBehaviour {

	public GameObject[] mustBeActiveObjects;
	public GameObject[] mustBeDeactiveObjects;
	
	static public int gfxActiveFlag;

	// Use this for initialization
	public virtual void Start () {
		gfxActiveFlag = PlayerPrefs.GetInt("gfxEnabled");
		print(gfxActiveFlag);
		// Any nonzero value means enabled; an unset key reads as 0.
		if (gfxActiveFlag != 0)
		{
			for (var i = 0; i < mustBeActiveObjects.Length; i++) 
				mustBeActiveObjects[i].active = true;
		}
		else
		{
			for (var e = 0; e < mustBeDeactiveObjects.Length; e++) 
				mustBeDeactiveObjects[e].active = false;
		}
	}

	public virtual void Main()
	{
	}
}
