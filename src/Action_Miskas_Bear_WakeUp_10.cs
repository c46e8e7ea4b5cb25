/*
 * Calls WakeUp on the Meska component of the target, which Start looks up once.
 */
using UnityEngine;

public class Action_Miskas_Bear_WakeUp_10 : BaseAction {
	public GameObject target;
	Meska meskaData;
	
	void Start () {
		if(target) meskaData = target.GetComponent<Meska>();
	}
	
	public override void Execute () {
		if(meskaData) meskaData.WakeUp();
	}
}
