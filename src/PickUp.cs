/*
 * Attaches this object to any hand-tagged collider it touches, snapped to that collider's pivot.
 */
using UnityEngine;

public class PickUp : MonoBehaviour {

	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.tag == "hand")
		{

			Transform hand = col.gameObject.transform;
			transform.parent = hand;
			transform.localPosition = Vector3.zero;
			transform.localRotation = Quaternion.identity;
		}
	}


}
