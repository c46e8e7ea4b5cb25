/*
 * Draws an editor marker for a trigger: a small fixed-colour cube at its position and a wire box
 * of the collider bounds, so the object needs a Collider.
 */
using UnityEngine;

public class TrapTrigger : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		
	}
	
	void OnDrawGizmos() {

		Gizmos.color = new Vector4(0.957f, 0.643f, 0.377f, 1);
		Gizmos.DrawCube (new Vector3 (transform.position.x, transform.position.y, transform.position.z), new Vector3 (0.3f, 0.3f, 0.3f));
		Gizmos.DrawWireCube (transform.position, transform.GetComponent<Collider> ().bounds.size);
	}
}
