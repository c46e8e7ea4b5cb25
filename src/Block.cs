/*
 * Gives a collider a solid or pass-through state. Turning the block off makes its collider a
 * trigger, so other colliders go through it, and turning it on again makes it solid. The state can
 * be set, cleared or flipped through the three public command methods.
 */
using UnityEngine;

public class Block : CallaNixObject {
	[SerializeField]private bool _enabled = true;
	public bool enabled {
		get { return _enabled; }
		// Every change to the flag also updates the collider, so the two never go out of step once
		// code goes through this setter.
		set { _enabled = value ; GetComponent<Collider>().isTrigger = !_enabled; }
	}	
	void Awake () {
		// The command names match the public methods below one for one.
		commandsArray = new string[] {"Enable", "Disable", "Switch"};
	}
	void Start () {
		// Unity writes the serialized field directly and skips the setter, so the collider is
		// synced here from the value set in the inspector.
		GetComponent<Collider>().isTrigger = !enabled;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	public void Enable() {
		enabled = true;
	}
	public void Disable() {
		enabled = false;
	}
	public void Switch() {
		enabled = !enabled;
	}

	void OnDrawGizmos() {
		// Green means solid and yellow means pass-through. The wire box and the two lines span the
		// collider bounds along X and Z.
		Gizmos.color = enabled ? Color.green : Color.yellow;
		Gizmos.DrawCube(new Vector3(transform.position.x, transform.position.y, transform.position.z), new Vector3(0.3F, 0.3F, 0.3F));
		Gizmos.DrawWireCube(transform.position, transform.GetComponent<Collider>().bounds.size);
		Gizmos.DrawLine(transform.position - new Vector3(transform.GetComponent<Collider>().bounds.extents.x, 0, 0), transform.position + new Vector3(transform.GetComponent<Collider>().bounds.extents.x, 0, 0));
		Gizmos.DrawLine(transform.position - new Vector3(0, 0, transform.GetComponent<Collider>().bounds.extents.z), transform.position + new Vector3(0, 0, transform.GetComponent<Collider>().bounds.extents.z));
	}
}
