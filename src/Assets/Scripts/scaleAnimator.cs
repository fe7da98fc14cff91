/*
 * Pulses the object's width and depth: x and z ease from the scale saved in Awake to newScale and
 * back, then repeat. Update starts a cycle only while canCycle is set, and the return half sets it
 * again, so one cycle runs at a time.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class scaleAnimator : MonoBehaviour {

	public float speed = 1.85f;
 	
   	// Private memeber data
   	 Vector3 startingScale;
    public float newScale = 1.0f;
   
 private	bool canCycle = true;

	public virtual void Awake()
	{
		// Saved before any animation runs, as the fixed base for every cycle.
		startingScale = transform.localScale;
	}

	// Use this for initialization
	public virtual void Start () {
	
	}
	
	// Update is called once per frame
	public virtual void Update () {
	if (canCycle) {
	StartCoroutine(animate());
            canCycle = false;}
	}
	
   	// Useful coroutine to animate one float's value over time
   	 public  virtual IEnumerator animate () {
   		
        float t = 0;
        while (t < 1.0f)
        {
            // At speed 1.85 each half takes about 0.54 seconds; SmoothStep clamps t above 1 to the
            // end value.
            t += Time.deltaTime * speed;
            Vector3 scale = transform.localScale;
            scale.x = Mathf.SmoothStep(startingScale.x,newScale,t);
            transform.localScale = scale;
            scale = transform.localScale;
            scale.z = Mathf.SmoothStep(startingScale.z,newScale,t);
            transform.localScale = scale;
        
            yield return null;
        }
    	 // The clamped last step lands x exactly on newScale, starting the return half.
    	 if (transform.localScale.x == newScale) {
    		StartCoroutine(back());
    	 }
    }
   
    public virtual IEnumerator back () {
   		
        float t = 0;
        while (t < 1.0f)
        {
            t += Time.deltaTime * speed;
            Vector3 scale = transform.localScale;
            scale.x = Mathf.SmoothStep(newScale,startingScale.x,t);
            transform.localScale = scale;
            scale = transform.localScale;
            scale.z = Mathf.SmoothStep(newScale,startingScale.z,t);
            transform.localScale = scale;
        
            yield return null;
        }
       if (transform.localScale.x == startingScale.x) {
       canCycle = true;
       }
    }
	public virtual void Main()
	{
	}
}
