/*
 * On Execute, replaces box with boxToSwap, which Start hid. The swap box reappears at box's height
 * and slides back to its recorded start position in 0.25 s while wall is shown. Then the action
 * disables itself.
 */
using UnityEngine;

public class Action_OlaPit_0 : BaseAction {
	public GameObject box;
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
		if(boxToSwap && box) boxToSwap.transform.position = new Vector3(boxToSwap.transform.position.x, box.transform.position.y, boxToSwap.transform.position.z);
		
		if(box) {
			box.SetActive(false);
		}
		
		if(boxToSwap) {
			boxToSwap.SetActive(true);
			LeanTween.move(boxToSwap, initBoxToSwapPos, 0.25f);
		}
		
		
		if(wall) wall.SetActive(true);
		
		Disable();
	}
}
