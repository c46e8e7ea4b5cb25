/*
 * On Execute, shows boxToSwap, hidden since Start, 3 units above its spot and tweens it down to
 * its recorded start position in 0.4 s. It first removes the box's Collider and Rigidbody, then
 * turns on wall and disables the action.
 */
using UnityEngine;

public class Action_OlaPit_11 : BaseAction {
	public GameObject boxToSwap;
	public GameObject wall;
	Vector3 initBoxToSwapPos;
	
	void Start () {
		if(boxToSwap) {
			initBoxToSwapPos = boxToSwap.transform.position;
			boxToSwap.SetActive(false);
		}
		
		if(wall) wall.SetActive(false);
	}
	
	public override void Execute () {
		if(boxToSwap) {
			boxToSwap.transform.position = new Vector3(boxToSwap.transform.position.x, boxToSwap.transform.position.y + 3, boxToSwap.transform.position.z);
			boxToSwap.SetActive(true);
			Destroy(boxToSwap.GetComponent<Collider>());
			Destroy(boxToSwap.GetComponent<Rigidbody>());
			LeanTween.move(boxToSwap, initBoxToSwapPos, 0.4f);
		}
		
		if(wall) wall.SetActive(true);
		
		Disable();
	}
}
