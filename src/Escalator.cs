/*
 * A trigger zone that moves objects tagged dependentTag. A Player gets a moving-ground speed on
 * its CustomCharacterController plus a push on each stay call, and a movable object gets
 * escalatorSpeed on its MovableObj. Entry and exit are recorded even while disabled. The enabled
 * setter replays exit and entry, so toggling applies or clears the speed for whatever object is
 * already inside.
 */
using UnityEngine;

public class Escalator : CallaNixObject {
	public bool isInTrigger;
	public GameObject dependentObj;
	[SerializeField]
	private bool _enabled=true;
	public bool enabled { 
        get {
            return _enabled;
        }
        set {
            // Exit must run while _enabled still holds its old value, because OnTriggerExit only
            // resets speed when enabled. The two fields it clears are then restored so a later
            // enable can replay the entry.
            if (!value && isInTrigger) {
            	GameObject obj = dependentObj;
            	OnTriggerExit(obj.GetComponent<Collider>());
            	isInTrigger = true;
            	dependentObj = obj;
            	}
            _enabled = value;          
            // Reapplies the speed to the object already inside.
            if (_enabled && isInTrigger) {
            	OnTriggerEnter(dependentObj.GetComponent<Collider>());
            	}
        }
    }
    public string dependentTag="Player";
    public float speed=1f;
    
   void Awake () {
		commandsArray = new string[3] {"Enable", "Disable", "Switch"} ;
	}
    
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
		
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag==dependentTag) {
		  isInTrigger=true;
		  // Only the latest entrant is remembered.
		  dependentObj=other.gameObject;
		  // The tag string also chooses which component receives the speed.
		  if (enabled) {
		  	if (dependentTag=="Player")
		 		other.transform.GetComponent<CustomCharacterController>().SetMovingGroundObjectSpeed(speed);
		  	if (dependentTag=="movable")
		 		other.transform.GetComponent<MovableObj>().escalatorSpeed=speed;
		  	}
		 }
	 }
	 
	 void OnTriggerStay(Collider c) {
	 	if (c.gameObject.tag==dependentTag) {
	 		if (isInTrigger && enabled) {
	 			CustomCharacterController character=c.transform.GetComponent<CustomCharacterController>();
	 			if (character==null) return;
	 			
	 			// Each call adds speed times the fixed step as a velocity change along the
	 			// character's forward direction. For example, speed 1 with a 0.02 step adds 0.02
	 			// per call.
	 			character.m_RigidBody.AddForce(character.m_ForwardDirecion*speed*Time.fixedDeltaTime, ForceMode.VelocityChange);
	 			}
	 		}
	 } 
	 
	 void OnTriggerExit(Collider other) {
	 	if (other.gameObject.tag==dependentTag) {
	 		isInTrigger=false;
	 		if (enabled) {
		  	if (dependentTag=="Player")
		 		other.transform.GetComponent<CustomCharacterController>().SetMovingGroundObjectSpeed(0);
		 	if (dependentTag=="movable")
		 		other.transform.GetComponent<MovableObj>().escalatorSpeed=0;
		  	}
		 	dependentObj=null;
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
	 
	 void OnDrawGizmos() {
		Gizmos.color = (enabled) ? Color.green : Color.yellow;
		Gizmos.DrawCube (new Vector3 (transform.position.x, transform.position.y, transform.position.z), new Vector3 (0.3f, 0.3f, 0.3f));
		Gizmos.DrawWireCube (transform.position, transform.GetComponent<Collider> ().bounds.size);
	}
}
