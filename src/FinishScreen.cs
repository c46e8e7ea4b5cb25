/*
 * Controls what is drawn on a finish screen by switching Renderer components instead of activating
 * objects, so the objects themselves stay active. Start hides three groups. MoveActiveParts shows
 * one group, slides it into place with HOTween, and hides inactiveParts once the slide time has
 * passed.
 */
using UnityEngine;
using Holoville.HOTween;

// control objects on game screens
public class FinishScreen : MonoBehaviour {
	public GameObject[] disabledParts=new GameObject[10];
	public GameObject[] disabledPartsGold=new GameObject[10];
	public GameObject[] activeParts=new GameObject[1];
	public GameObject[] inactiveParts=new GameObject[1];
	public Vector3[] activePartsPos=new Vector3[1];
	
	void Start () {
		DisableObjects(disabledParts);
		DisableObjects(disabledPartsGold);
		DisableObjects(activeParts);
	}
	public void MoveActiveParts() {
	  float duration=2f;
	  EnableObjects(activeParts);
	  for (int i=0; i<activeParts.Length; i++) {
		  if (activeParts[i])
		  	HOTween.To(activeParts[i].transform,duration,"localPosition",activePartsPos[i]);
	  	}
	  // Uses the same two seconds as the tweens, so the hiding happens as they finish.
	  Invoke("DisableInactiveParts", duration);
	}
	
	void DisableInactiveParts() {
		DisableObjects(inactiveParts);
	}
	
	void DisableObjects(GameObject[] partsArray) {
		for (int i=0;i<partsArray.Length; i++) 
			if (partsArray[i]) 
				ShowRender(partsArray[i], false);
	}
	
	void EnableObjects(GameObject[] partsArray) {
		for (int i=0;i<partsArray.Length; i++) 
			if (partsArray[i]) 
				ShowRender(partsArray[i], true);
	}
	
	void ShowRender(GameObject go, bool showR) {
		// Includes the object's own renderers but skips those on inactive children.
		Component[] renderers=go.GetComponentsInChildren<Renderer>();
		foreach (Renderer r in renderers) 
			r.enabled=showR;
	}
}
