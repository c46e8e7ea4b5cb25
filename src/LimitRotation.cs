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
	
		float _x = (minX + maxX) / 2 - Mathf.DeltaAngle(transform.eulerAngles.x, (minX + maxX) / 2);
		if(_x < minX || _x > maxX)
		{
		
			float _xPos = _x < minX ? minX : maxX;
			transform.eulerAngles = new Vector3(_xPos, transform.eulerAngles.y,  transform.eulerAngles.z); 
			GetComponent<Rigidbody>().freezeRotation = true;
			Invoke("unFreeze", 1);
		}
	}

	void unFreeze()
	{
		GetComponent<Rigidbody>().freezeRotation = false;
	}
}
