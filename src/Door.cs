/*
 * Moves and turns an object between its starting pose and an offset pose read from a CommandData
 * component, easing with LeanTween. Start records the starting position, Euler angles and tween
 * time. Open and Close tween from wherever the object currently is, and Switch picks between them
 * by the on flag. SetDorOpened jumps straight to the open pose.
 */
using UnityEngine;
using System.Collections;

public class Door : CallaNixObject {
	Vector3 initialPos;
	Vector3 initialRot;

	public CommandData commData;
	bool on;
	float tweenTime;
	int tween_id;
	Hashtable optional;

	void Awake () {
		commandsArray = new string[3] {"Open", "Close", "Switch"} ;
		optional=new Hashtable();
		// Passed to every move and rotate tween so both ease out quadratically.
		optional.Add("ease", LeanTweenType.easeOutQuad);
	}

	/// <summary>
	/// Uses the pose recorded in Start, so it should run after Start. Before that, the starting
	/// values are still zero.
	/// </summary>
	public void SetDorOpened() {
		if (commData.position!=Vector3.zero) {
			Vector3 _desiredPos=initialPos+commData.position;		
			gameObject.transform.position=_desiredPos;
		}
		if (commData.rotation!=Vector3.zero) {
			Vector3 _desiredRot=initialRot+commData.rotation;					 		
			gameObject.transform.eulerAngles=_desiredRot;
		}
		on=true;
	}
	
	void Start () {
		initialPos=transform.position;
		initialRot=transform.eulerAngles;
		if (!commData) commData=gameObject.GetComponent<CommandData>();
		if (commData)
			tweenTime=commData.tweenTime;
				else
					Debug.LogWarning("CommandData component not found on '"+gameObject.name+"'");
	}
	
	public void Open () {
		if (commData) {
			// Stops any running tween on this object first, so an unfinished Close does not fight
			// the new Open.
			LeanTween.cancel(gameObject);
			if (commData.position!=Vector3.zero) {
				// The offset is added to the starting pose, not the current one: start (2,0,5)
				// plus offset (0,3,0) always opens to (2,3,5). A zero offset skips that tween.
				Vector3 _desiredPos=initialPos+commData.position;
				LeanTween.move(gameObject, _desiredPos, tweenTime, optional);
			}		
			if (commData.rotation!=Vector3.zero) {
				Vector3 _desiredRot=initialRot+commData.rotation;
				LeanTween.rotate(gameObject, _desiredRot, tweenTime, optional);
			}
			// The sound plays only when the state actually changes, so repeated Open calls stay
			// silent.
			if (GetComponent<AudioSource>() && !on)
				GetComponent<AudioSource>().Play();
				
			}
		// Set even without CommandData, so Switch still alternates.
		on=true;
	}
	public void Close () {
		if (commData) {
			LeanTween.cancel(gameObject);
			if (commData.position!=Vector3.zero) {
				LeanTween.move(gameObject, initialPos, tweenTime, optional);
			}		
			if (commData.rotation!=Vector3.zero) {
				LeanTween.rotate(gameObject, initialRot, tweenTime, optional);
			}
			
			if (GetComponent<AudioSource>() && on )
				GetComponent<AudioSource>().Play();
			
			}
		on=false;
	}
	
	public void Switch() {
		if (on)
			Close();
		else
			Open();
	}
}
