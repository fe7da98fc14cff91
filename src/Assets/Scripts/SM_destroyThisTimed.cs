using UnityEngine;

[System.Serializable]
public class SM_destroyThisTimed : MonoBehaviour {

	// Use this for initialization
	public float destroyTime = 5;
	public virtual void Start()
	{
		// The delay counts from Start; changing destroyTime afterwards has no effect.
		Destroy(gameObject,destroyTime);
	}
	
	// Update is called once per frame
	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}
