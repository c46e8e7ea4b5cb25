/*
 * A trigger zone that, when an allowed object enters, redirects the scene object named Direction
 * to a target checkpoint and can also turn that object's CheckPoint component on or off. Start
 * looks up Direction once. OnTriggerEnter is filtered by the serialized enabled flag and by
 * CheckActivator. Enable, Disable and Switch only flip that flag, and the gizmos show the zone and
 * its link to the target.
 */
using UnityEngine;

public class DirectionControl : CallaNixObject {
	public enum Command {
		None, Enable, Disable
	}
	public GameObject target;
	public GameObject activator;
	/// <summary>
	/// Applied after the target is set. None leaves the CheckPoint component's own enabled state
	/// untouched.
	/// </summary>
	public DirectionControl.Command command;
	GameObject direction;

	public bool dependencyGizmos=true;
	[SerializeField]
	private bool _enabled=true;
	/// <summary>
	/// The setter only stores the serialized flag, and the trigger handlers read it to decide
	/// whether to react. Setting it changes nothing else.
	/// </summary>
	public bool enabled { 
        get {
            return _enabled;
        }
        set {
            _enabled = value;
        }
    }
    public string activatorTag="Player";

    void Awake () {
    	// The names of this class's public command methods, in the order Enable, Disable, Switch.
    	commandsArray = new string[3] {"Enable", "Disable", "Switch"};
	}

	void Start () {
		// Looked up by name once. If no active object is named Direction, this stays null and
		// entering the trigger does nothing after the activator check.
		direction=GameObject.Find("Direction");
	
	}
  
	 void OnTriggerEnter(Collider col) {
	 	if (!enabled)
	 		return;
	 		
	 	if (CheckActivator(col.gameObject)) {
	 		// Redirecting the checkpoint needs both references. With only Direction set, the
	 		// command below still runs.
	 		if (direction && target) {
				CheckPoint checkPoint=direction.GetComponent<CheckPoint>();
					checkPoint.SetCheckPoint(target);
			}	
	 		if (direction) {
		 		switch (command) {
		 			case DirectionControl.Command.Enable:
			 			 CheckPoint _chp=direction.GetComponent<CheckPoint>();
			 			 _chp.enabled=true;
			 		break;
			 		case DirectionControl.Command.Disable:
			 			 CheckPoint _chpD=direction.GetComponent<CheckPoint>();
			 			 _chpD.enabled=false;
			 		break;
			 	}
		 	}
	 	}
	 }
	 void OnTriggerExit(Collider col) {
	 	if (!enabled)
	 		return;
	 		
	 	if (CheckActivator(col.gameObject)) {
	 	}
	 }
	 
	 public void Enable() {	 	
	 	enabled=true;
	 }
	 
	 public void Disable() {
	 	enabled=false;
	}
	 
	 public void Switch() {
	 	enabled=!enabled;
	 } 
	 
	 //-----------------------Utility Functions---------------------//
	 bool CheckActivator(GameObject go) {
	 	bool _res=false;
	 	
	 	// Either match is enough: the exact activator object, or any object tagged activatorTag,
	 	// so activator may be left empty.
	 	if (go==activator || go.tag==activatorTag)
	 		_res=true;
	 	
	 	return _res;
	 	}
	 	 
	void OnDrawGizmos() {
		// Black marks an enabled zone and yellow a disabled one. The two lines cross the collider
		// bounds along X and Z through the transform position.
		Gizmos.color = (enabled) ? Color.black : Color.yellow;
		Gizmos.DrawCube (new Vector3 (transform.position.x, transform.position.y, transform.position.z), new Vector3 (0.3f, 0.3f, 0.3f));
		Gizmos.DrawWireCube (transform.position, transform.GetComponent<Collider> ().bounds.size);
		Gizmos.DrawLine (transform.position - new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, 0, 0), transform.position + new Vector3 (transform.GetComponent<Collider> ().bounds.extents.x, 0, 0));
		Gizmos.DrawLine (transform.position - new Vector3 (0, 0, transform.GetComponent<Collider> ().bounds.extents.z), transform.position + new Vector3 (0, 0,  transform.GetComponent<Collider> ().bounds.extents.z));
		if (dependencyGizmos) {
			float _rad = 0.15f;
			Gizmos.color = Color.white;
			if (target) {
				Gizmos.DrawLine (transform.position, target.transform.position);
				Gizmos.DrawSphere (target.transform.position, _rad);
				}
			}
		}
	 
	
}
