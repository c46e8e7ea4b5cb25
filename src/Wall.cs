using UnityEngine;

public class Wall : CallaNixObject {
	bool on;

	void Awake () {
		commandsArray = new string[3] {"Enable", "Disable", "Switch"} ;
	}
	
	public void Enable() {
		gameObject.SetActive(true);
		on=false;
	}

	public void Disable() {
		gameObject.SetActive(false);
		on=true;
	}
	
	public void Switch() {
		if (on)
			Enable();
		else
			Disable();
	}
	
	void OnDrawGizmos() {

		Gizmos.color = (enabled) ? Color.green : Color.yellow;
		Gizmos.DrawCube (new Vector3 (transform.position.x, transform.position.y, transform.position.z), new Vector3 (0.3f, 0.3f, 0.3f));
		Gizmos.DrawWireCube (transform.position, transform.GetComponent<Collider> ().bounds.size);
		Gizmos.DrawLine (transform.position - new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, transform.GetComponent<Collider> ().bounds.extents.y, transform.GetComponent<Collider> ().bounds.extents.z), transform.position + new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, transform.GetComponent<Collider> ().bounds.extents.y, transform.GetComponent<Collider> ().bounds.extents.z));
		Gizmos.DrawLine (transform.position - new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, -transform.GetComponent<Collider> ().bounds.extents.y, -transform.GetComponent<Collider> ().bounds.extents.z), transform.position + new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, -transform.GetComponent<Collider> ().bounds.extents.y, -transform.GetComponent<Collider> ().bounds.extents.z));
		Gizmos.DrawLine (transform.position - new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, transform.GetComponent<Collider> ().bounds.extents.y, -transform.GetComponent<Collider> ().bounds.extents.z), transform.position + new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, transform.GetComponent<Collider> ().bounds.extents.y, -transform.GetComponent<Collider> ().bounds.extents.z));
		}
}
