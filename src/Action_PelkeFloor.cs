/*
 * Runs a one-shot floor break when executed. It wakes the key part, starts the boards' destruct
 * animation and points the key part's pickup at wakeUpTrigger. It then schedules DisableWall for
 * 0.15 seconds later and deactivates this action object.
 */
using UnityEngine;

public class Action_PelkeFloor : BaseAction
{
	public GameObject keyPart;
	public GameObject boards;
	/// <summary>
	/// Cached in Start only when boards is assigned; Execute skips the destruct animation while it
	/// is null.
	/// </summary>
	protected Animator boardsAnimator;
	public GameObject wall;
	
	public GameObject wakeUpTrigger;
	
	// Use this for initialization
	void Start ()
	{
		if (boards)
		{
			boardsAnimator = boards.GetComponent<Animator>();
		}
	}
	
	public override void Execute()
	{
		if (keyPart)
		{
			keyPart.GetComponent<BebrasWakeUp>().active = true;
			keyPart.GetComponent<BebrasWakeUp>().WakeUp();
		}
		
		if (boardsAnimator)
		{
			boardsAnimator.SetBool("destruct", true);
		}
		
		if( keyPart && wakeUpTrigger )
		{
			keyPart.GetComponent<InventoryItem>().pickUpTarget = wakeUpTrigger;
			keyPart.GetComponent<InventoryItem>().pickUpCommand = InventoryItem.commEnum.Execute;
		}
		
		Invoke("DisableWall", 0.15f);
		Disable();
	}
	
	void DisableWall()
	{
		if (wall)
		{
			wall.SetActive(false);
		}
	}
}
