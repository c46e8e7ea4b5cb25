using UnityEngine;

/// <summary>
/// Deprecated because now used as a helper to initialize cutscenes. The main initialization functionality was remoived and replaced by the "nowait" option added to the CutsceneAction dialogue box at the "flgInit" sequence .
/// </summary>
public class Action_Start_Intro : BaseAction {
	
	// Use this for initialization
	void Start ()
	{

	}

	/// <summary>
	/// No more used for the main game initializations after some commit, but has supporting role for cutscenes
	/// </summary>
	public override void Execute ()
  	{
		if(Registry.player)
		{
			Registry.player.GetComponent<CustomCharacterController>().DisableControls(true, 1);
		}
	
		Disable();
	}
}
