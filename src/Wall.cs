/*
 * Switches its whole GameObject on and off, keeping a disabled flag so Switch knows which way to
 * go. In the editor it draws the collider bounds with diagonals.
 */
using UnityEngine;

public class Wall : CallaNixObject {
	bool disabled;

	void Awake () {
		commandsArray = new string[3] {"Enable", "Disable", "Switch"} ;
	}
	
	public void Enable() {
		// Disable deactivates the object this component is on, so Enable has to be called from
		// another object to bring it back.
		gameObject.SetActive(true);
		disabled=false;
	}

	public void Disable() {
		gameObject.SetActive(false);
		disabled=true;
	}
	
	public void Switch() {
		// Reads the flag set by Enable and Disable, not the object's active state.
		if (disabled)
			Enable();
		else
			Disable();
	}
	
	void OnDrawGizmos() {

		// The colour follows enabled, not the disabled field.
		Gizmos.color = (enabled) ? Color.green : Color.yellow;
		Gizmos.DrawCube (new Vector3 (transform.position.x, transform.position.y, transform.position.z), new Vector3 (0.3f, 0.3f, 0.3f));
		Gizmos.DrawWireCube (transform.position, transform.GetComponent<Collider> ().bounds.size);
		// Draws three of the bounds box's four space diagonals, each through the transform
		// position from one corner of the extents to the opposite corner.
		Gizmos.DrawLine (transform.position - new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, transform.GetComponent<Collider> ().bounds.extents.y, transform.GetComponent<Collider> ().bounds.extents.z), transform.position + new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, transform.GetComponent<Collider> ().bounds.extents.y, transform.GetComponent<Collider> ().bounds.extents.z));
		Gizmos.DrawLine (transform.position - new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, -transform.GetComponent<Collider> ().bounds.extents.y, -transform.GetComponent<Collider> ().bounds.extents.z), transform.position + new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, -transform.GetComponent<Collider> ().bounds.extents.y, -transform.GetComponent<Collider> ().bounds.extents.z));
		Gizmos.DrawLine (transform.position - new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, transform.GetComponent<Collider> ().bounds.extents.y, -transform.GetComponent<Collider> ().bounds.extents.z), transform.position + new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, transform.GetComponent<Collider> ().bounds.extents.y, -transform.GetComponent<Collider> ().bounds.extents.z));
		}
}
