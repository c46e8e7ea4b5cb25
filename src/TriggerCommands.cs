/*
 * Runs configured commands when an activator enters this trigger volume. The activator is either
 * the assigned GameObject or any object with activatorTag. OnTriggerEnter stores the activator in
 * go and sets inTrigger. If useButton is off, doActions runs at once; if it is on, Update waits
 * for a button press while inTrigger is true. Every command reaches its receiver as the enum name
 * passed to CallaNixObject.ExecuteCommand. This object also receives commands itself through the
 * public methods below. Entry audio is chosen by the activator's character ID and limited by a
 * cooldown and an optional repeat count.
 */
using UnityEngine;
using System.Collections;

public class TriggerCommands : CallaNixObject
{
	/// <summary>
	/// When condition.check is set, CheckCondition requires the activator's Inventory to contain
	/// inventoryItem. After the target commands run, itemCommand is sent to that item, with
	/// dependTarget passed along when the command is Use.
	/// </summary>
	public Condition			condition;
	[System.Serializable]
	public class Condition
	{
		public	bool					check = false;
		public GameObject               inventoryItem = null;
		public commEnum					itemCommand = commEnum.Use;
		public GameObject				dependTarget;
	}
	/// <summary>
	/// Commands go out as their ToString names, so commEnum.Open reaches a target as "Open";
	/// renaming a member changes the string every receiver gets.
	/// </summary>
	public enum					commEnum { None, Enable, Disable, Play, Stop, Open, Close, ZoomIn, ZoomOut, Switch, Use, Remove, Sound, Activate, Deactivate, ZoomTo, Kill, Execute, Move }
	public commEnum				triggerCommand = commEnum.None;
	public GameObject			activator;
	public commEnum				activatorCommand = commEnum.None;
	public GameObject			target1;
	public commEnum				command1 = commEnum.None;
	public GameObject			target2;
	public commEnum				command2 = commEnum.None;
	public GameObject			target3;
	public commEnum				command3 = commEnum.None;
	public GameObject			target4;
	public commEnum				command4 = commEnum.None;
	public GameObject			target5;
	public commEnum				command5 = commEnum.None;
	public bool                 useButton;
	public bool                 verifyCondition;
	public GameObject			enterTarget;
	public commEnum				enterCommand = commEnum.None;
	public GameObject			exitTarget;
	public commEnum				exitCommand = commEnum.None;
	/// <summary>
	/// Set in OnTriggerEnter and cleared in OnTriggerExit; go keeps the current activator for
	/// CheckCondition, doActions and the Enable/Disable replays.
	/// </summary>
	public bool					inTrigger = false;
	public GameObject           go;
	public bool					dependencyGizmos = true;
	public string				activatorTag = "Player";
	public bool					playAudio;
	/// <summary>
	/// Indexed by the entering character's CustomCharacterController.m_ID; with three slots, ids 0
	/// to 2 can play a clip and any other id plays nothing.
	/// </summary>
	public AudioClip[]			sounds = new AudioClip[3];
	/// <summary>
	/// Cooldown in seconds: after a clip plays, repeatTimer is set to this value and Update counts
	/// it down to exactly 0.
	/// </summary>
	public float				repeatAfter = 10.0f;
	public float				repeatTimer = 0.0f;
	public int					repeatCount = 3;
	public bool					limitedRepeat;
	public bool					showBalloon;
	private GameObject			iconsBalloon;
	public enum					BalloonMessage { Angry, BlueCard, BlueKey, Jump, RedCard, RedKey, RunLeft, RunRight, Switch, Throw, Wheel, None }
	public BalloonMessage		balloonMessage = BalloonMessage.None;
	private HUD					controls;
	private Vector3				initialPos;
	private CommandData			commData;
	private float				tweenTime;
	private Hashtable			optional;
	public bool					zoomCamWithY;
	
	void OnDrawGizmos()
	{
		// Draw a cube at the trigger position and draw wireframe around outer bounds
		Gizmos.color = Color.blue;
		Gizmos.DrawCube (new Vector3(transform.position.x,
		                                 transform.position.y,
		                                 transform.position.z), new Vector3(0.3f, 0.3f, 0.3f));
		// Outlines the collider's bounds, so a Collider must be on this object for the gizmo to
		// draw.
		Gizmos.DrawWireCube (transform.position, gameObject.GetComponent<Collider>().bounds.size);
		if (dependencyGizmos)
		{
			float size = 0.15f;
			Gizmos.color = Color.white;
			if (target1)
			{
				Gizmos.DrawLine (transform.position, target1.transform.position);
				Gizmos.DrawSphere (target1.transform.position, size);
			}
			if (target2)
			{
				Gizmos.DrawLine (transform.position, target2.transform.position);
				Gizmos.DrawSphere (target2.transform.position, size);
			}
			if (target3)
			{
				Gizmos.DrawLine (transform.position, target3.transform.position);
				Gizmos.DrawSphere (target3.transform.position, size);
			}
			if (target4)
			{
				Gizmos.DrawLine (transform.position, target4.transform.position);
				Gizmos.DrawSphere (target4.transform.position, size);
			}
			if (target5)
			{
				Gizmos.DrawLine (transform.position, target5.transform.position);
				Gizmos.DrawSphere (target5.transform.position, size);
			}
		}
	}
	
	void Awake()
	{	
		// The names this trigger handles as a receiver; each matches a public method further down.
		commandsArray = new string[7] { 		"Enable", "Disable",
			                                    "Sound", 
			                                    "Open", "Close",
			                                    "Move",
			                                    "Execute"};
		optional = new Hashtable();
		// Easing handed to LeanTween.move in Move.
		optional.Add("ease", LeanTweenType.easeOutQuad);	
	}
	
	void  Start()
	{
		controls = FindObjectOfType(typeof(HUD)) as HUD;
		iconsBalloon = GameObject.Find ("IconsBalloon");
		// Move offsets are relative to this start position, so repeated moves don't add up:
		// initialPos (0,2,0) with an offset of (3,0,0) always ends at (3,2,0).
		initialPos = transform.position;
		commData = gameObject.GetComponent<CommandData>();
		if (commData)
		{
				tweenTime = commData.tweenTime;
		}
	}
	
	void  Update()
	{
		if (inTrigger)
		{
			if (useButton)
			{
				// A press arrives either as Fire2 or as the character controller's m_ActionWaiting
				// flag.
				if (Input.GetButtonDown ("Fire2"))
				{
					if (CheckCondition())
						{
							doActions();
						}
				}
				if (Registry.player.GetComponent<CustomCharacterController>().m_ActionWaiting)
				{
					if (CheckCondition())
					{
						doActions();
					}
					// The flag is cleared whether or not the condition held, so a failed press is
					// not kept for later.
					Registry.player.GetComponent<CustomCharacterController>().m_ActionWaiting = false;
				}
			}
		}
		
		if (repeatTimer > 0.0f)
		{
			repeatTimer -= Time.deltaTime;
			// Clamped to exactly 0 because the audio check in OnTriggerEnter tests repeatTimer ==
			// 0.0f.
			if (repeatTimer < 0.0f)
			{
				repeatTimer = 0.0f;
			}
		}
	}
	
	// Called when an another Trigger or Collider enters the trigger
	void OnTriggerEnter (Collider col)
	{
		if (CheckActivator(col.gameObject))
		{
			if (useButton)
			{
		    	// While the activator is inside, the HUD swaps the Fire button for Use;
		    	// OnTriggerExit swaps them back.
		    	controls.EnableButton(HUDButtons.Use, true);    
		    	controls.EnableButton(HUDButtons.Fire, false);
			}
			go = col.gameObject;
			inTrigger = true;
			if (enterTarget)
			{
				// The enter command runs if verifyCondition is off, or if it is on and the
				// inventory condition passes.
				if ((verifyCondition == false) || (verifyCondition && CheckCondition()))
				{
					if (enterCommand != commEnum.None)
					{
						Debug.Log(enterTarget.name);
						Debug.Log(gameObject.name + " " + enterCommand.ToString());
						enterTarget.GetComponent<CallaNixObject>().ExecuteCommand(enterCommand.ToString());
					}
				}
			}
		}
		// Without useButton the actions fire on entry, and only if the condition passes; with
		// useButton they wait for Update.
		if (CheckActivator(col.gameObject) && CheckCondition() && !useButton)
		{
			doActions();
		}

		if (CheckActivator(col.gameObject) && playAudio	&& (repeatTimer == 0.0f) && CheckRepeatLimit())
		{
			// go was set by the first block, because this block also needs CheckActivator to pass.
			if (go.GetComponent<CustomCharacterController>())
			{
				int id = go.GetComponent<CustomCharacterController>().m_ID;
				if ((id >= 0) && (id < sounds.Length))
				{
					if (sounds[id])
					{
						PlayClipAt (sounds[id], transform.position);
						TitlesController controller = GetComponent<TitlesController>();
						if (controller)
						{
							controller.PlayTitleFromTrigger();
						}
						// The cooldown restarts, and a limited repeat is used up, only when a clip
						// actually played.
						repeatTimer = repeatAfter;
						if (limitedRepeat)
						{
							repeatCount--;
						}
					}
				}
			}
		}
		
		// Activating icons balloon
		if (CheckActivator(col.gameObject) && showBalloon)
		{
			if (iconsBalloon)
				{
					// The balloon icon is picked by the BalloonMessage name as a string.
					iconsBalloon.GetComponent<IconsBalloon>().EnableIcon(balloonMessage.ToString());
				}
		}
	}
	
	void OnTriggerExit (Collider col)
	{
		if (CheckActivator(col.gameObject))
		{
			if (useButton)
			{			
		    	controls.EnableButton(HUDButtons.Use, false);    
		    	controls.EnableButton(HUDButtons.Fire, true);
			}
			inTrigger = false;
			if (exitTarget)
			{
				// Exit commands follow the same condition rule as enter commands, checked before
				// go is cleared.
				if ((verifyCondition == false) || (verifyCondition && CheckCondition()))
				{
					if (exitCommand != commEnum.None)
					{
						exitTarget.GetComponent<CallaNixObject>().ExecuteCommand(exitCommand.ToString());
					}
				}
			}
			go = null;
		}
	}
	
	/// <summary>
	/// Order: targets 1 to 5, then the condition item, then this trigger's own command, then the
	/// activator. Target 1 alone checks for a CallaNixObject and logs a warning when it has none.
	/// </summary>
	void doActions()
	{
		// Targets affected
		if (target1 && command1 != commEnum.None)
		{
			if (target1.GetComponent<CallaNixObject>())
			{
				target1.GetComponent<CallaNixObject>().ExecuteCommand(command1.ToString());
			}
			else
			{
				Debug.LogWarning("'"+gameObject.name+"' has no Components, derived from CallaNixObject class.");
			}
		}
		if (target2 && command2 != commEnum.None)
		{
			target2.GetComponent<CallaNixObject>().ExecuteCommand(command2.ToString());
		}
		if (target3 && command3 != commEnum.None)
		{
			target3.GetComponent<CallaNixObject>().ExecuteCommand(command3.ToString());
		}
		if (target4 && command4 != commEnum.None)
		{
			target4.GetComponent<CallaNixObject>().ExecuteCommand(command4.ToString());
		}
		if (target5 && command5 != commEnum.None)
		{
			target5.GetComponent<CallaNixObject>().ExecuteCommand(command5.ToString());
		}
		
		// Condition
		if (condition.check && condition.inventoryItem && condition.itemCommand != commEnum.None)
		{
            if (condition.dependTarget && (condition.itemCommand == commEnum.Use))
            {
                condition.inventoryItem.GetComponent<CallaNixObject>().ExecuteCommand(condition.itemCommand.ToString(), condition.dependTarget);
            }			
			else
			{
			    condition.inventoryItem.GetComponent<CallaNixObject>().ExecuteCommand(condition.itemCommand.ToString());
            }
		}
		
		// Trigger gameobject
		if (triggerCommand != commEnum.None)
		{
			Debug.Log("triggerCommand=" + triggerCommand + "(" + triggerCommand.ToString() + ")");
			GetComponent<CallaNixObject>().ExecuteCommand(triggerCommand.ToString());
		}
		// Activator gameobject (Player)
		if (go && activatorCommand != commEnum.None)
		{
			Debug.Log("activatorCommand=" + activatorCommand + "(" + activatorCommand.ToString() + ")");
			if (go.GetComponent<CallaNixObject>())
			{
				go.GetComponent<CallaNixObject>().ExecuteCommand(activatorCommand.ToString());
			}
			else
			{
				Debug.LogWarning("'"+gameObject.name+"' has no Components, derived from CallaNixObject class.");
			}
		}
	
	}
	
	bool CheckActivator(GameObject go)
	{
		bool rs = false;
		// Uses Unity's == for objects, so when activator is unassigned a null go also counts as a
		// match.
		if ((go == activator) || (go && go.tag == activatorTag))
		{
			rs = true;
		}
		return(rs);
	}
	
	bool CheckCondition()
	{
		if (condition.check)
		{
			// Reads the Inventory on go, so when check is on, go must be set and must carry an
			// Inventory component.
			if (condition.inventoryItem && go.GetComponent<Inventory>().ItemExists(condition.inventoryItem))
			{
				return(true);
			}
			else
			{
				return(false);
			}
		}
		else
		{
			return(true);
		}
	}
	
	public void Enable()
	{
		gameObject.SetActive (true);
		// Re-runs the entry handling for a remembered activator, so its enter command and actions
		// apply again after the trigger is re-enabled.
		if (go && CheckActivator(go))
		{
			OnTriggerEnter(go.GetComponent<Collider>());
		}
	}
	
	public void Disable()
	{
		gameObject.SetActive (false);
		if (go && CheckActivator(go)) // If the trigger was intersecting with an object, 
		{                             // it will be disabled (and will call the deactivation command)
            OnTriggerExit(go.GetComponent<Collider>()); 
		}
	}
    public void Sound()
    {
        // Plays the AudioSource on this object rather than the per-character clips from sounds.
        if (CheckActivator(go) && GetComponent<AudioSource>())
        {
            GetComponent<AudioSource>().Play();
        }
    }
	
	public void Open()
	{
		// Opening removes the trigger volume and Close restores it, which also replays the exit
		// and enter handling.
		Disable();
	}
	
	public void Close()
	{
		Enable();
	}

	public void Move()
	{
		if (commData)
		{
			// Any running tween is cancelled first, even when the offset is zero and no new move
			// starts.
			LeanTween.cancel(gameObject);
			if (commData.position != Vector3.zero)
			{
				Vector3 position = initialPos + commData.position;
				LeanTween.move(gameObject, position, tweenTime, optional);
			}
		}
		else
		{
			Debug.LogWarning("CommandData component not found on '"+gameObject.name+"'");
		}
	}
	
	// The simplest trigger:
	//Easy to add the command "Execute" to the Inspector and doActions
	public void Execute()
	{
		doActions();
		if (CheckActivator(Registry.player) && playAudio &&
			(repeatTimer == 0.0f) &&
		    CheckRepeatLimit())
		{
		}
		// Activating icons balloon
		if (CheckActivator(Registry.player) && showBalloon)
		{
			// Looked up again here because Execute can be called before Start has found the
			// balloon.
			if (!iconsBalloon) {iconsBalloon = GameObject.Find ("IconsBalloon");}
			if (iconsBalloon)
			{
				iconsBalloon.GetComponent<IconsBalloon>().EnableIcon(balloonMessage.ToString());
			}
		}
	}

	/// <summary>
	/// Plays the clip from a temporary object at pos, destroyed after clip.length seconds, and
	/// returns its AudioSource.
	/// </summary>
	AudioSource PlayClipAt(AudioClip clip, Vector3 pos)
	{
		GameObject tempGO = new GameObject("TempAudio"); // create the temp object
		tempGO.transform.position = pos; // set its position
		AudioSource aSource = tempGO.AddComponent<AudioSource>(); // add an audio source
		aSource.clip = clip; // define the clip
		aSource.Play(); // start the sound
		GameObject.Destroy(tempGO, clip.length); // destroy object after clip duration
		return aSource; // return the AudioSource reference
	}
	
	bool CheckRepeatLimit()
	{
		bool rs = false;
		// Passes if limitedRepeat is off, or if it is on and repeatCount > 0: with repeatCount 3,
		// three plays bring it to 0 and it fails from then on.
		if (((limitedRepeat == true) && (repeatCount > 0)) || (limitedRepeat == false))
		{
			rs = true;
		}
		return(rs);
	}
}
