/*
 * Drives a four-wheeled cart while a Player is touching it, ramping motor torque up to force and
 * back down to zero. It also spins the wheel meshes to follow the wheel colliders' rpm.
 */
using UnityEngine;

public class Trolley : MonoBehaviour {
	public float force=3f;
	public WheelCollider wheel1;
	public WheelCollider wheel2;
	public WheelCollider wheel3;
	public WheelCollider wheel4;
	public Transform wheelmesh1;
	public Transform wheelmesh2;
	public Transform wheelmesh3;
	public Transform wheelmesh4;
	float currentForce;
	float targetForce;
	bool m_Colliding;

	// Use this for initialization
	void Start () {
		// Lowers the centre of mass 0.75 units below the body's origin in local space.
		GetComponent<Rigidbody>().centerOfMass=new Vector3(0f, -0.75f, 0);
		 wheel1.motorTorque=1;
		 wheel2.motorTorque=1;
	}
	
	// Update is called once per frame
	void Update () {
		targetForce=(m_Colliding)? force : 0f;
		
		// Changes by at most 3 per second. With force 3, full torque is reached one second after
		// contact starts and drops to zero one second after it ends.
		currentForce=Mathf.MoveTowards(currentForce, targetForce, Time.deltaTime*3);
		
	
		wheel1.motorTorque=currentForce;
		wheel2.motorTorque=currentForce;
		wheel3.motorTorque=currentForce;
		wheel4.motorTorque=currentForce;
		
		
		float rotScale=3f;
		// Visual only: each mesh turns by its wheel's rpm times frame time, scaled by rotScale.
		wheelmesh1.Rotate(wheel1.rpm * Time.deltaTime*rotScale, 0, 0);
		wheelmesh2.Rotate(wheel2.rpm * Time.deltaTime*rotScale, 0, 0);
		wheelmesh3.Rotate(wheel3.rpm * Time.deltaTime*rotScale, 0, 0);
		wheelmesh4.Rotate(wheel4.rpm * Time.deltaTime*rotScale, 0, 0);
		
	}
	
	void OnCollisionStay(Collision c) {
		// Set on every physics step of contact and cleared on exit.
		if (c.gameObject.CompareTag("Player"))
			m_Colliding=true;	
	}
	
	void OnCollisionExit(Collision c) {
		if (c.gameObject.CompareTag("Player"))
			m_Colliding=false;	
	}
}
