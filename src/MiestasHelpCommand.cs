/*
 * A trigger zone that fades a chosen help arrow in when the activator enters and fades it out when
 * it leaves. It uses the MiestasHelp component found on helpObj, and does nothing if that
 * component or the target is missing.
 */
using UnityEngine;

public class MiestasHelpCommand : MonoBehaviour {
	public GameObject target;
	public GameObject helpObj;
	MiestasHelp helpObjData;
	public GameObject activator;
	public string activatorTag = "Player";
	// Use this for initialization
	void Start () {
		if (helpObj) {
			helpObjData = helpObj.GetComponent<MiestasHelp>();
		}
	}
	void OnTriggerEnter (Collider col) {
		if (CheckActivator(col.gameObject) && target && helpObjData) {
			helpObjData.EnableArrow(target);
		}
	}
	void OnTriggerExit (Collider col) {
		if (CheckActivator(col.gameObject) && target && helpObjData) {
			helpObjData.DisableArrow(target);
		}
	}
	bool CheckActivator (GameObject go) {
		var ret = false;
		// Either the exact activator object or any object with the tag matches. When activator is
		// unset, only the tag decides.
		if (go == activator || go.tag == activatorTag) {
			ret = true;
		}
		return ret;
	}
	void OnDrawGizmos() {
		Gizmos.color = Color.cyan;
		Gizmos.DrawCube(new Vector3(transform.position.x, transform.position.y, transform.position.z), new Vector3(0.3F, 0.3F, 0.3F));
		// Needs a Collider on this object to draw the zone bounds.
		Gizmos.DrawWireCube(transform.position, transform.GetComponent<Collider>().bounds.size);
	}
}
