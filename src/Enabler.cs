/*
 * Shows or hides its own GameObject through the enabled property, which also mutes an attached
 * AudioSource while hidden. With autoEnable set, Start and Disable schedule Enable to run
 * enableTime seconds later.
 */
using UnityEngine;

public class Enabler : CallaNixObject {
	[SerializeField]
	private bool _enabled=true;
	public bool enabled { 
        get {
            return _enabled;
        }
        set {
        	_enabled=value;
            // Deactivates the whole GameObject, not just this component.
            gameObject.SetActive(_enabled);
            
            if (gameObject.GetComponent<AudioSource>())
            	gameObject.GetComponent<AudioSource>().mute=!_enabled;
        }
    }
    public float enableTime=1f;
    public bool autoEnable;
	
	void Awake () {
		commandsArray = new string[3] {"Enable", "Disable", "Switch"} ;
	}
	
	void Start () {
		gameObject.SetActive(enabled);
		if (autoEnable)
			Invoke("Enable", enableTime);
	
	}
	
	public void Enable () {	 
		enabled=true;
	}
	 
	public void Disable() {
		enabled=false;	
		if (autoEnable)
			Invoke("Enable", enableTime);
	}
	 
	public void Switch() {
		enabled=!enabled;
	 } 

	void OnDrawGizmos() {
		// Green while shown, yellow while hidden.
		Gizmos.color = (enabled) ? Color.green : Color.yellow;
		Gizmos.DrawWireSphere (transform.position, 0.5f);
	}
}
