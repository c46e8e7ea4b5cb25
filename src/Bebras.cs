/*
 * Drives an enemy through sleep, wake-up, chase, trap daze and return-home phases, moving it along
 * one world axis by setting its Rigidbody velocity every frame. The public State field decides
 * which movement rules Update applies. CurrentStateFunction is picked by integer code in
 * ChangeState, is called once per Update and only sets Animator flags. Apart from Reset, the
 * signed speed hSpeed is changed only by iTween value tweens through updateToValue, and facing is
 * tweened the same way through yRot. Touching the player resets the key and starts a fade that
 * reloads the level. Reset restores the starting pose in the sleep state.
 */
using UnityEngine;
using System.Collections;

public class Bebras : CallaNixObject {
	/// <summary>
	/// State gates movement in Update and trigger handling; it is separate from the animation
	/// callback chosen in ChangeState.
	/// </summary>
	public enum State { Idle, Walk, Attack, Dizzy, Rest, Return};

	public enum Moving {None, Forward, Backwards};

	/// <summary>
	/// Signature of the per-frame animation handlers that ChangeState assigns to
	/// CurrentStateFunction.
	/// </summary>
	private delegate void CurrentStateDelegate();

	public Transform target;
	public GameObject key;
	// Move

	public float AnimSpeed = 1.2f;
	protected Animator animator;
	public enum axisEnum { X, Z }
	public axisEnum _activeAxis;
	
	 /// <summary>
	 /// Assigning through this property also reapplies the Rigidbody position constraints, so both
	 /// axis freezes stay consistent with the chosen axis.
	 /// </summary>
	 axisEnum activeAxis {
		get
		{
			return _activeAxis;
		}
		set
		{
			_activeAxis = value;
			UpdateConstraints();
		}
	}
	
	public bool forward = true;
	public float speed = 2.5f;
	public float startSpeed = 2f;
	public float flipSpeed = 1.0f;
	public float stopSpeed = 0.3f;
	public float slowSpeed = 0.2f;
	public float dizzyTime = 3.0f;
	/// <summary>
	/// Signed speed factor in the range -1..1, multiplied by speed to get the velocity on the active
	/// axis; negative means moving backwards.
	/// </summary>
	private float hSpeed = 0.0f;
	public bool debugLog = false;
	public State currentState = State.Rest;
	/// <summary>
	/// Must be set before the first Update runs; Start calls Reset, which calls ChangeState(0) and
	/// sets it to SleepStateFunction.
	/// </summary>
	private CurrentStateDelegate CurrentStateFunction;
	public Moving movementDirection = Moving.Forward;
	public bool positiveDirection = true;
	/// <summary>
	/// Either 0 or 180, recomputed from positiveDirection in Reset and each FixedUpdate, and added
	/// to every target yaw.
	/// </summary>
	private float directionAngle = 0;
	//Rotation

	private float rotateSpeed = 0.90000004f;
	private float normalRotateSpeed;
	private float doubleRotateSpeed;

	public float yRot = 0;
	public float deltaAngle = 0f;


	/// <summary>
	/// Set by movement calls and consumed once by FixedUpdate, which starts the yaw tween on the
	/// physics step.
	/// </summary>
	private bool startRotate = false;
	private bool isRotating = false;
	private float fromAngle = 0;
	private float toAngle = 0;
	public float minDistToMoveFaster = 9.0f;
	public float fasterMultiplier = 2.0f;
	private Vector3 initPosition;
	//Comands

	private CommandData commData;
	private float tweenTime;
	private Hashtable optional;
	[HideInInspector]
	public static bool resetKey = false;
	public GameObject snooze;
	public GameObject swapSound;
	

	void Awake(){
		// Exposes Move as the only command name this enemy answers to.
		commandsArray = new string[]{ "Move" };
		optional = new Hashtable();
		// Every command tween in Move uses this easing.
		optional.Add("ease", LeanTweenType.easeOutQuad);

		normalRotateSpeed = rotateSpeed;
		// The doubled copy is kept alongside the normal one; the return state doubles rotateSpeed
		// itself in ChangeState(6).
		doubleRotateSpeed = rotateSpeed * 2;
	}

	void Start () 
	{
		CapsuleCollider coll = GetComponent<CapsuleCollider>();
		coll.center = new Vector3 (0,0.32f,0);

		speed = 8;
		
		if(Registry.player)
		{
			target = Registry.player.transform;
		}
		

		animator = GetComponent<Animator>();

		// Applies the axis constraints for the value set in the Inspector, since the property
		// setter is bypassed there.
		UpdateConstraints();
		// Captured before Reset so that Reset teleports back to this spawn point.
		initPosition = transform.position;
		Reset();
	}
	
	void Update () 
	{	
		// The 0.5 dead zone stops the enemy from flipping back and forth when it stands almost on
		// top of the target.
		if (OneAxisDistance (transform, target) > 0.5f && (currentState == State.Walk))
		{
			if (OneAxisPosition(target) > OneAxisPosition(transform))
			{
				if (movementDirection != Moving.Forward)
				{
					MoveForward();
				}
			}
			else
			{
				if (movementDirection != Moving.Backwards)
				{
					MoveBackwards();
				}
			}
		}

		// Restarts movement whenever hSpeed's sign disagrees with the target's side; because the
		// checks use <= 0 and >= 0, a stopped enemy (hSpeed 0) is pushed toward the target.
		if (!isRotating && (currentState == State.Walk))
		{
			if((OneAxisPosition(target) > OneAxisPosition(transform)) && (hSpeed <= 0))
			{
				MoveForward();
			}
			else if ((OneAxisPosition(target) < OneAxisPosition(transform)) && (hSpeed >= 0))
			{
				MoveBackwards();
			}
			
		}
		
		// Runs one time per daze: switching to Idle right away keeps this block from firing again,
		// and walking resumes after dizzyTime.
		if(currentState == State.Dizzy)
		{
			SlowMoving(stopSpeed, slowSpeed);
			currentState = State.Idle;
			Invoke("ChangeStateToWalk", dizzyTime);
		}

		float autoChaseMultiplier = 1.0f;
		// Example: speed 8, hSpeed 1 and a target 10 units away (more than 9) give a velocity
		// of 8*1*2 = 16 on the active axis; a returning enemy never gets the boost.
		if (currentState != State.Return && OneAxisDistance (transform, target) > minDistToMoveFaster)
		{
			autoChaseMultiplier = fasterMultiplier;
		}

		GetComponent<Rigidbody>().velocity = new Vector3(activeAxis == axisEnum.X ? speed*hSpeed*autoChaseMultiplier : 0.0f, GetComponent<Rigidbody>().velocity.y, activeAxis == axisEnum.Z ? speed*hSpeed*autoChaseMultiplier : 0.0f);
		// Called every frame after the velocity is set, so the Animator flags are re-applied
		// continuously.
		CurrentStateFunction();
		
	}

	void FixedUpdate()
	{
		if (positiveDirection)
		{
			directionAngle = 0;
		}
		else
		{
			directionAngle = 180;
		}
		if (startRotate)
		{
			// A new rotation only starts while idle-rotating is finished or while walking or
			// returning, which lets chase and return turns override a turn already in progress.
			if (!isRotating || (currentState == State.Walk) || (currentState == State.Return))
			{
				fromAngle = yRot;
				// Example: forward false on the X axis (deltaAngle 90) with positiveDirection true
				// gives 180 + 90 + 0 = 270 degrees.
				toAngle = (forward ? 0 : 180) + deltaAngle + directionAngle;

				iTween.ValueTo(gameObject, iTween.Hash("from", fromAngle, "to", toAngle, "time", rotateSpeed, "onstart", "startToValueRot", "oncomplete", "completeToValueRot", "onupdate", "updateToValueRot"));
				
			}
			startRotate = false;
		}

		if(animator)
		{
			animator.SetFloat("Speed", Mathf.Abs(hSpeed));
		}
	}

	void OnCollisionEnter(Collision collision) 
	{
		if (collision.gameObject.tag == "Player" && currentState != State.Dizzy && currentState != State.Idle)
		{
			CustomCharacterController player = collision.gameObject.GetComponent<CustomCharacterController>();
			// Disabled controls mean the player is already being handled, so a second contact
			// doesn't count again or restart the reload.
			if (!player.m_DisabledControls)
			{
				Main.m_Instance.Get<Analitics>().SaveEnemyhitTime();
				Main.m_Instance.Get<Analitics>().AddEnemieHitCount();
				currentState = State.Walk;
				player.GetHit(transform.position);
				player.DisableControls(true, 100f);
				ChangeStateToReturn();
				
				PelkeScene scene = Registry.scene.GetComponent<PelkeScene>();
				scene.playerWasCaught = true;
	
				// The level reload waits for the fade to finish; the index comes from
				// Registry.currentLevel.
				scene.FadeIn(()=>{
					Application.LoadLevel(Registry.levelSceneNames[(Registry.Levels)Registry.currentLevel]);
				}, false);

				scene.HideKey();
				scene.ResetKey();
				// Stops repeated contacts with this player until Reset re-enables the collision
				// pair.
				Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());
				if(swapSound)
				{
					swapSound.GetComponent<BaseAction>().Execute();
				}
			}
		}
	}

	void OnTriggerEnter(Collider collider) 
	{
		// A trap only dazes an enemy that is chasing, resting or in another active state; dazed,
		// idle and returning enemies ignore it.
		if (collider.gameObject.tag == "Trap" && currentState != State.Dizzy && currentState != State.Idle && currentState != State.Return)
		{
			ChangeStateToDizzy();
		}
	}

	public void WakeUp()
	{
		// Code 1 plays the wake-up animation and schedules Idle 2.5 seconds later.
		ChangeState(EnemyStates.WAKE_UP);
		if(snooze)
		{
			snooze.SetActive(false);
		}
	}
	
	public void Idle()
	{
		// Returning enemies keep their state even when the scheduled Idle call arrives late.
		if(currentState != State.Return)
		{
			currentState = State.Walk;
			ChangeState(EnemyStates.IDLE);
		}
	}
	
	public void Crawl(bool val)
	{
		if (val)
		{
			ChangeState(EnemyStates.CRAWL);
		}
		else if(currentState != State.Rest)
		{
			ChangeState(EnemyStates.RUN);
		}
	}

	public void Return()
	{
		currentState = State.Return;
		ChangeState(EnemyStates.RETURN);
	}
	
	/// <summary>
	/// Codes map to handlers: 0 sleep, 1 wake-up, 2 idle, 3 run, 4 crawl, 5 trap, 6 return;
	/// anything else only logs. Only code 0 sets currentState itself, so callers set it for the
	/// others.
	/// </summary>
	public void ChangeState(int state)
	{		
		switch (state) 
		{
			case EnemyStates.SLEEP:
			if (debugLog)
				Debug.Log("SLEEP > "+Time.time);

			currentState = State.Rest;
			CurrentStateFunction = SleepStateFunction;
			break;
			
			case EnemyStates.WAKE_UP:
			if (debugLog)
				Debug.Log("WAKE_UP > "+Time.time);
			
			CurrentStateFunction = WakeUpStateFunction;
			Invoke("Idle", 2.5f);
			break;
			
			case EnemyStates.IDLE:
			if (debugLog)
				Debug.Log("IDLE > "+Time.time);

			CurrentStateFunction = IdleStateFunction;
			break;
			
			case EnemyStates.RUN:
			if (debugLog)
				Debug.Log("RUN > "+Time.time);

			CurrentStateFunction = RunStateFunction;
			break;
			
			case EnemyStates.CRAWL:
			if (debugLog)
				Debug.Log("CRAWL > "+Time.time);

			CurrentStateFunction = CrawlStateFunction;
			break;
			
			case EnemyStates.TRAP:
			if (debugLog)
				Debug.Log("TRAP > "+Time.time);

			CurrentStateFunction = TrapStateFunction;
			// Schedules Idle after the daze; Update's Dizzy branch also schedules
			// ChangeStateToWalk for the same delay.
			Invoke("Idle", dizzyTime);
			break;

			case EnemyStates.RETURN:
			if (debugLog)
				Debug.Log("RETURN > "+Time.time);

			// Doubles turn time for the return. Reset halves rotateSpeed on each call, so it
			// undoes this after a catch.
			rotateSpeed = rotateSpeed * 2;
			ShowKey();
			GoHome();
			// Half the Animator speed for the walk home; Reset restores AnimSpeed.
			animator.speed = AnimSpeed/2;
			CurrentStateFunction = ReturnStateFunction;
			break;

			default:
			if (debugLog)
				Debug.Log("Default case > "+Time.time);
			
			break;
			
		}
	}
	
	private void SleepStateFunction()
	{
		if (debugLog)
			Debug.Log("Meska in SLEEP > "+Time.time);
		
		if(animator)
		{
			animator.SetBool("IsSleeping", true);
		}
	}
	
	private void WakeUpStateFunction()
	{
		if (debugLog)
			Debug.Log("Meska in WAKE_UP > "+Time.time);
		
		if(animator)
		{
			animator.SetBool("IsSleeping", false);
			animator.SetBool("WakeUp", true);
		}
	}
	
	private void IdleStateFunction()
	{
		if (debugLog)
			Debug.Log("Meska in IDLE > "+Time.time);
		
		if(animator)
		{
			animator.SetBool("WakeUp", false);
			animator.SetBool("Trap", false);
		}
	}
	
	private void RunStateFunction()
	{
		if (debugLog)
			Debug.Log("Meska in RUN > "+Time.time);
		
		if(animator)
		{
			animator.SetBool("WakeUp", false);
			animator.SetBool("Crawl", false);
			animator.SetBool("Trap", false);
		}
	}
	
	private void CrawlStateFunction()
	{
		if (debugLog)
			Debug.Log("Meska in CRAWL > "+Time.time);
		
		if(animator)
		{
			animator.SetBool("Crawl", true);
			animator.SetBool("Trap", false);
		}
	}
	
	private void TrapStateFunction()
	{
		if (debugLog)
			Debug.Log("Meska in TRAP > "+Time.time);
		
		if(animator)
		{
			animator.SetBool("Trap", true);
		}
	}

	private void ReturnStateFunction()
	{
		if (debugLog)
			Debug.Log("Meska in RETURN > "+Time.time);
		
		if(animator)
		{
			animator.SetBool("Trap", false);
		}
	}

	public void ChangeStateToWalk()
	{
		if(currentState != State.Return)
		{
			currentState = State.Walk;
			ChangeState(EnemyStates.RUN);
			// Faces toward the target, then restarts movement in the current direction of travel;
			// if hSpeed is exactly 0, no movement tween starts.
			forward = OneAxisPosition(target) > OneAxisPosition(transform);
				
			if (hSpeed < 0)
			{
				StartMoving(-1.0f, flipSpeed);
			}
			
			if(hSpeed > 0)
			{
				StartMoving(1.0f, flipSpeed);
			}
		}
	}
	
	public void ChangeStateToDizzy()
	{
		currentState = State.Dizzy;
		ChangeState(EnemyStates.TRAP);
	}

	public void ChangeStateToReturn()
	{
		currentState = State.Return;
		ChangeState(EnemyStates.RETURN);
	}

	public void MoveForward()
	{
		movementDirection = Moving.Forward;

		forward = true;
		startRotate = true;
		StartMoving(1.0f, flipSpeed);
	}

	public void MoveBackwards()
	{
		movementDirection = Moving.Backwards;
		
		forward = false;
		startRotate = true;
		StartMoving(-1.0f, flipSpeed);
	}
	
	public void GoHome()
	{
		movementDirection = Moving.Backwards;
		
		bool oldForward = forward;
		forward = false;
		// A turn is requested only if the enemy was facing forward, since backwards already points
		// home.
		startRotate = oldForward;
		// Tweens to 40% speed backwards, e.g. 8 * -0.4 = -3.2 units per second, with no chase
		// multiplier.
		StartMoving(-0.4f, flipSpeed);
	}


	void startToValue() 
	{

	}

	void completeToValue() 
	{
		// Below 0.05 the enemy counts as stopped; clearing movementDirection lets Update issue a
		// fresh move command next frame.
		if (Mathf.Abs (hSpeed) < 0.05f)
		{
			movementDirection = Moving.None;
		}
	}

	void updateToValue(float newValue) 
	{
		hSpeed = newValue;
	}

	void startToValueRot() 
	{
		isRotating = true;
	}
	
	void completeToValueRot() 
	{
		isRotating = false;
	}
	
	void updateToValueRot(float newValue) 
	{
		yRot = newValue;
		transform.eulerAngles = new Vector3(0,yRot,0);
	}
	
	public void StartMoving(float val, float tim)
	{
		// Each call starts a new iTween from the current hSpeed, so repeated calls chain smoothly
		// from the present speed.
		iTween.ValueTo(gameObject, iTween.Hash("from", hSpeed, "to", val, "time", tim, "onstart", "startToValue", "oncomplete", "completeToValue", "onupdate", "updateToValue"));
	}

	public void StopMoving(float tim)
	{
		iTween.ValueTo(gameObject, iTween.Hash("from", hSpeed, "to", 0, "time", tim, "onstart", "startToValue", "oncomplete", "completeToValue", "onupdate", "updateToValue"));
	}

	public void SlowMoving(float tim, float _to)
	{
		// Keeps the slowed speed in the same direction of travel, e.g. hSpeed -0.8 with _to 0.2
		// tweens toward -0.2.
		if(hSpeed < 0)
		{
			_to = -_to;
		}
		
		iTween.ValueTo(gameObject, iTween.Hash("from", hSpeed, "to", _to, "time", tim, "onstart", "startToValue", "oncomplete", "completeToValue", "onupdate", "updateToValue"));
	}

	public void Reset()
	{
		HideKey();
		forward = true;

		// Halves the turn time on every call, including the first one made from Start.
		rotateSpeed *= 0.5f;
		// Example: on the X axis with directionAngle 0 and forward true, yRot becomes 0 + 90 + 0 =
		// 90.
		deltaAngle = activeAxis == axisEnum.X ? 90 : 0;
		directionAngle = positiveDirection ? 0 : 180;
		if (forward == true)
		{
			yRot = 0 + deltaAngle + directionAngle;
		}
		else
		{
			yRot = 180 + deltaAngle + directionAngle;
		}
		

		if (yRot >= 360)
		{
			yRot = yRot - 360;
		}

		transform.eulerAngles = new Vector3(0,yRot,0);
		transform.position = initPosition;
		ChangeState(EnemyStates.SLEEP);
		if(Registry.player)
		{
			// The false argument re-enables the collision pair that a catch disabled.
			Physics.IgnoreCollision(Registry.player.GetComponent<Collider>(), GetComponent<Collider>(), false);
		}
		// Stops the speed and turn tweens still running and sets the speed directly, so neither
		// carries over into the reset pose.
		iTween.Stop(gameObject);
		isRotating = false;
		hSpeed = 0;
		
		if(animator)
		{
			animator.speed = AnimSpeed;
			animator.SetBool("WakeUp", false);
			animator.SetBool("Crawl", false);
			animator.SetBool("Trap", false);
		}
		
		if(snooze)
		{
			snooze.SetActive(true);
		}
	}
	
	private void HideKey()
	{
		if(key)
		{
			key.SetActive(false);
		}
	}

	private void ShowKey()
	{
		// The key appears only if the player's Inventory holds the scene's keyPart.
		if((key)&&(Registry.player.GetComponent<Inventory>().ItemExists(Registry.scene.GetComponent<PelkeScene>().keyPart)))
		{

			resetKey = true;
			key.SetActive(true);
		}
	}
	
	void UpdateConstraints()
	{
		if (activeAxis == axisEnum.X)
		{
			// Frees movement on X and freezes Z using bit operations, so other constraint flags
			// are kept.
			GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionX;
			GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionZ;
		}
		else
		{
			GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionX;
			GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionZ;
		}
	}

	/// <summary>
	/// Distance along the active axis only, e.g. x = 3 and x = 7.5 give 4.5.
	/// </summary>
	float OneAxisDistance(Transform obj1, Transform obj2){
		if (activeAxis == axisEnum.X)
		{
			return Vector2.Distance(new Vector2(obj1.position.x, 0), new Vector2(obj2.position.x, 0));
		}
		else
		{
			return Vector2.Distance(new Vector2(obj1.position.z, 0), new Vector2(obj2.position.z, 0));
		}
	}

	/// <summary>
	/// Position along the active axis only, e.g. x on the X axis.
	/// </summary>
	float OneAxisPosition(Transform obj){
		return activeAxis == axisEnum.X ? obj.position.x : obj.position.z;
	}

	//command
	
	public void Move()
	{
		// Cancels any LeanTween still running on this object, then applies only the non-zero parts
		// of commData as relative offsets over tweenTime.
		if(commData){
			LeanTween.cancel(gameObject);
			if(commData.position != Vector3.zero){
				Vector3 toPosition = transform.position + commData.position;
				LeanTween.move(gameObject, toPosition, tweenTime, optional);	
			}
			if(commData.rotation != Vector3.zero){
				Vector3 toRotation = transform.eulerAngles + commData.rotation;
				LeanTween.rotate(gameObject, toRotation, tweenTime, optional);
			}	
		}
	}
}
