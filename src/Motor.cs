/*
 * Slides an object between its starting position and an offset from CommandData with a linear
 * LeanTween, and runs gears with Rotate components while it moves. Start stores each gear's base
 * speed. Open and Close set the on flag and then restart the gears forward or backward, and the
 * tween's completion callback stops them.
 */
using UnityEngine;
using System.Collections;

public class Motor : CallaNixObject {
	public GameObject[] gears=new GameObject[4];
	float[] gearSpeed=new float[4];
	int index;
	CommandData commData;
	Vector3 initialPos;
	bool on;
	float tweenTime;
	Hashtable optional;

	void Awake () {
		commandsArray = new string[3] {"Open", "Close", "Switch"} ;
		optional=new Hashtable();
		optional.Add("ease", LeanTweenType.linear);
		// LeanTween calls OnCompleteTween by name on this object when a move finishes.
		optional.Add("onComplete", "OnCompleteTween");
		
	}

	void Start () {
		initialPos=transform.position;
		commData=gameObject.GetComponent<CommandData>();	
			if (commData)
				tweenTime=commData.tweenTime;
				else
					Debug.LogWarning("CommandData component not found on '"+gameObject.name+"'");
		foreach (GameObject go in gears) {
			// Base speeds are read once here, so later changes to a gear's timeSec are overwritten
			// by GearsOn. Every gears entry needs a Rotate component.
			gearSpeed[index]=go.GetComponent<Rotate>().timeSec.x;
			index++;
		}
	}
	
	void Update () {
	
	}
	
	public void Open () {
		if (commData) {
			LeanTween.cancel(gameObject);
			if (commData.position!=Vector3.zero) {
				Vector3 _desiredPos=initialPos+commData.position;
				LeanTween.move(gameObject, _desiredPos, tweenTime, optional);
			}			
		}
		on=true;
		GearsOn(true);
	}
	public void Close () {
		if (commData) {
			LeanTween.cancel(gameObject);
			if (commData.position!=Vector3.zero) {
				LeanTween.move(gameObject, initialPos, tweenTime, optional);
			}		
		}
		on=false;
		GearsOn(false);
	}
	
	public void Switch() {
		if (on)
			Close();
		else
			Open();
	}
	
	void OnCompleteTween() {
		// This is the only place the gears stop, so a zero position offset, which starts no tween,
		// leaves them running.
		foreach (GameObject go in gears) {
			go.GetComponent<Rotate>().play=false;
		}
	}
	
	void GearsOn(bool activate) {
		index=0;
		foreach (GameObject go in gears) {
			go.GetComponent<Rotate>().play=true;
			// The sign comes from the on field set just before the call: a base speed of 90
			// becomes 90 on Open and -90 on Close.
			go.GetComponent<Rotate>().timeSec=new Vector3(gearSpeed[index]*BoolToDirection(on), 0, 0);
			index++;
		}
	}
	
	int BoolToDirection(bool param) {
		int _res;
		if (param)
			_res=1;
		else
			_res=-1;
		return _res;
	}
}
