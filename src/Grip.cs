/*
 * Feeds the on flag into the Animator's On parameter every frame. Open, Close and Switch only
 * change the flag.
 */
using UnityEngine;

public class Grip : CallaNixObject {
	protected Animator animator;
	bool on;
	
	void Awake () {
		commandsArray = new string[3] {"Open", "Close", "Switch"} ;
	}
	
	void Start () {
		animator=GetComponent<Animator>();
	}
	
	void Update () {
		animator.SetBool("On", on);
	}

	public void Open() {
		on=true;
	}
	
	public void Close() {
		on=false;
	}
	
	public void Switch() {
		on=!on;
	}
}
