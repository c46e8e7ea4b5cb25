/*
 * On Execute, shows boxToSwap, hidden in Start, 1.5 units above its recorded position and tweens
 * it down in 0.25 s with its Collider and Rigidbody removed. It then turns wall on and
 * wallToDisable off, and disables the action.
 */
using UnityEngine;

public class Action_OlaPit_12 : BaseAction {
	public GameObject boxToSwap;
	public GameObject wall;
	public GameObject wallToDisable;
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
			boxToSwap.transform.position = new Vector3(boxToSwap.transform.position.x, boxToSwap.transform.position.y + 1.5f, boxToSwap.transform.position.z);
			boxToSwap.SetActive(true);
			Destroy(boxToSwap.GetComponent<Collider>());
			Destroy(boxToSwap.GetComponent<Rigidbody>());
			LeanTween.move(boxToSwap, initBoxToSwapPos, 0.25f);
		}
		
		if(wall) wall.SetActive(true);
		
		if(wallToDisable) wallToDisable.SetActive(false);
		
		Disable();
	}
}
