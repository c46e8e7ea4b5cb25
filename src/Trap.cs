/*
 * While activated, sends a Hit command, with the trap as argument, to the first CallaNixObject
 * component of any colliding object tagged targetTag. Activate, Deactivate and Switch only change
 * that flag.
 */
using UnityEngine;

public class Trap : CallaNixObject {
	public string targetTag="Player";
	public bool activated=true;
	// Use this for initialization
	void Awake () {
		commandsArray = new string[3] {"Activate", "Deactivate", "Switch"} ;
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnCollisionEnter(Collision collision) {
		if (collision.gameObject.tag==targetTag && activated) {
			// Objects with the tag but no such component only produce a warning.
			if (collision.gameObject.GetComponent<CallaNixObject>())
				collision.gameObject.GetComponent<CallaNixObject>().ExecuteCommand("Hit", gameObject);
				else
					Debug.LogWarning("'"+gameObject.name+"' has no Components, derived from CallaNixObject class.");
			}
	}
	
	
	public void Activate() {
		activated=true;
	}
	
	public void Deactivate() {
		activated=false;
	}
	
	public void Switch() {
		activated=!activated;
	}
}
