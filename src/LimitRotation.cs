/*
 * Clamps the X rotation to a window around its starting angle, freezing rigidbody rotation for a
 * second whenever the limit is hit.
 */
using UnityEngine;

public class LimitRotation : MonoBehaviour {
	public bool frozen = false;
	public Vector3 minLimit;
	public Vector3 maxLimit;

	float minX;
	float maxX;
	float minY;
	float maxY;
	float minZ;
	float maxZ;

	void Awake()
	{
		minX = transform.eulerAngles.x + minLimit.x;
		maxX = transform.eulerAngles.x + maxLimit.x;
		Debug.Log("X: "+ minX +" < "+ transform.eulerAngles.x +" < "+ maxX);
	}

	void Start () {
	
	}
	

	void Update () {
	
		// Puts the current X angle within 180 degrees of the window middle; e.g. min -10, max 30,
		// current 320 gives 10 - 50 = -40, clamped to -10.
		float angleX = (minX + maxX) / 2 - Mathf.DeltaAngle(transform.eulerAngles.x, (minX + maxX) / 2);
		if(angleX < minX || angleX > maxX)
		{
		
			float limitX = angleX < minX ? minX : maxX;
			transform.eulerAngles = new Vector3(limitX, transform.eulerAngles.y,  transform.eulerAngles.z); 
			GetComponent<Rigidbody>().freezeRotation = true;
			Invoke("unFreeze", 1);
		}
	}

	void unFreeze()
	{
		GetComponent<Rigidbody>().freezeRotation = false;
	}
}
