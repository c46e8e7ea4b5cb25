/*
 * Drives a Rigidbody along one horizontal axis at a speed set from outside through escalatorSpeed,
 * keeping its vertical velocity. Start fixes the direction sign and the position constraints.
 * FixedUpdate then overwrites the horizontal velocity every physics step.
 */
using UnityEngine;

public class MovableObj : MonoBehaviour {
	public enum axisEnum {X, Z}; 
	public axisEnum _activeAxis;
	/// <summary>
	/// Setting the axis through this property updates the constraints. Assigning _activeAxis
	/// directly does not.
	/// </summary>
	axisEnum activeAxis { 
        get {
            return _activeAxis;
        }
        set {
            _activeAxis = value;
			UpdateConstraints();
        }
    }
    
    public float speed=5f;
    public bool positiveDirection=true;
    public bool forward=true;
  	int direction;
	[HideInInspector]
	public float escalatorSpeed; //this var controled by escalator
    
    
    void Start () {
		direction=GetDirection();
		UpdateConstraints();
	}
	
	void Update () {
	    
	}
	
	void FixedUpdate () { 
		// With escalatorSpeed 0 the object is held still horizontally. With escalatorSpeed 1,
		// speed 5 and direction -1, it moves at -5 units per second along the axis.
		if (activeAxis==axisEnum.X)
			GetComponent<Rigidbody>().velocity=new Vector3(escalatorSpeed*speed*direction, GetComponent<Rigidbody>().velocity.y, 0);
		else
			GetComponent<Rigidbody>().velocity=new Vector3(0, GetComponent<Rigidbody>().velocity.y, escalatorSpeed*speed*direction);
			
				
		}
		
	public void Disable() {
		gameObject.SetActive(false);
	}
	
	//-----------------------Utility Functions---------------------//
	
	 void UpdateConstraints() {
		if (activeAxis==axisEnum.X) {
			// The bitwise updates change only the two position flags and keep any other
			// constraints.
			GetComponent<Rigidbody>().constraints&=~RigidbodyConstraints.FreezePositionX;
			GetComponent<Rigidbody>().constraints|=RigidbodyConstraints.FreezePositionZ;
			}
		else {
			GetComponent<Rigidbody>().constraints|=RigidbodyConstraints.FreezePositionX;
			GetComponent<Rigidbody>().constraints&=~RigidbodyConstraints.FreezePositionZ;
			}
		}
		
	int GetDirection() {
		int _res;
		
		// The signs multiply: forward false and positiveDirection false give (-1)(-1) = 1.
		_res=BoolToDirection(forward)*BoolToDirection(positiveDirection);
		return _res;
		}
	
	void SetDirection() {
			direction=BoolToDirection(forward)*BoolToDirection(positiveDirection);
	}
	 
	 int BoolToDirection(bool param) {
		int _res=1;
		if (param)
			_res=1;
		else
			_res=-1;
		return _res;
	}		
}
