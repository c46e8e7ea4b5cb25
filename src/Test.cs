/*
 * Spins the object around a pivot 10 units left of its start position, turning 120 degrees per
 * second about each world axis in turn.
 */
using UnityEngine;


public class Test : MonoBehaviour {

	Vector3 cp;

	// Use this for initialization
	void Start () {
		cp = new Vector3(this.transform.position.x-10f, this.transform.position.y, this.transform.position.z);
	}
	
	// Update is called once per frame
	void Update () {
		this.transform.RotateAround(cp, Vector3.forward, 120 * Time.deltaTime);
		this.transform.RotateAround(cp, Vector3.up, 120 * Time.deltaTime);
		this.transform.RotateAround(cp, Vector3.right, 120 * Time.deltaTime);
	}

	void LateUpdate () {
		
	}
}
