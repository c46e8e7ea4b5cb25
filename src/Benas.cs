/*
 * Drives a chasing enemy that moves along a single world axis, X or Z, toward a target, normally
 * the player. Public methods and the integer codes passed to ChangeState select a per-frame
 * function that sets Animator flags, while the currentState enum governs chasing, being stunned
 * and going home. Update picks a direction and a speed multiplier. FixedUpdate turns the signed
 * speed hSpeed into Rigidbody velocity and starts turn tweens. iTween writes hSpeed and yaw
 * through the callbacks near the end of the class. On touching the player it takes the player's
 * control away, starts a return and reloads the current level after a fade.
 */
using UnityEngine;
using System.Collections;

public class Benas : CallaNixObject
{
	public float AnimSpeed = 1.2f;
	public Transform target;
	public GameObject key;
	public bool forward = true;
	public float speed = 2.5f;
	public float startSpeed = 2f;
	public float flipSpeed = 1f;
	public float stopSpeed = 0.3f;
	public float slowSpeed = 0.2f;
	public float dizzyTime = 3f;
	public State currentState = State.Rest;
	public bool positiveDirection = true;
	private float rotateSpeed = 0.9f;
	protected Animator animator;
	public float minDistToMoveFaster = 9f;
	public float fasterMultiplier = 2f;

	public axisEnum _activeAxis = axisEnum.X;
	/// <summary>
	/// Setting the axis also re-applies the Rigidbody position freezes, so movement stays on that
	/// axis.
	/// </summary>
	private axisEnum activeAxis
	{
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

	/// <summary>
	/// Signed speed factor, normally between -1 and 1, written only by the iTween value callbacks;
	/// its sign gives the direction along the active axis.
	/// </summary>
	private float hSpeed = 0f;
	public bool debugLog;
	public Moving movementDirection;
	/// <summary>
	/// Multiplier on velocity that Update eases toward fasterMultiplier when the target is far away
	/// and back toward 1 otherwise.
	/// </summary>
	private float faster = 1f;
	private float directionAngle = 0f;
	private float normalRotateSpeed;
	private float doubleRotateSpeed;
	public float yRot = 0f;
	public float deltaAngle = 0f;
	private bool startRotate;
	private bool isRotating = false;
	private float fromAngle;
	private float toAngle;
	private Vector3 initPosition;
	private delegate void CurrentStateDelegate();
	/// <summary>
	/// Called every Update and replaced by ChangeState; Start reaches ChangeState(SLEEP) through
	/// Reset, so it is set before the first frame.
	/// </summary>
	private CurrentStateDelegate CurrentStateFunction;
	public enum Moving
	{
		None,
		Forward,
		Backwards
	}
	public enum State
	{
		Idle,
		Walk,
		Attack,
		Dizzy,
		Rest,
		Return
	}
	public enum axisEnum
	{
		X,
		Z
	}

	private CommandData commData;
	private float tweenTime;
	private Hashtable optional;
	public GameObject swapSound;

	private void Awake()
	{
		commandsArray = new string[] { "Move" };

		optional = new Hashtable();
		optional.Add("ease", LeanTweenType.easeOutQuad);

		// The rotation speed is kept at its normal value and at double that value.
		normalRotateSpeed = rotateSpeed;
		doubleRotateSpeed = rotateSpeed * 2f;
	}

	// Use this for initialization
	void Start()
	{
		if (Registry.player)
		{
			target = Registry.player.transform;
		}
		animator = GetComponent<Animator>();
		UpdateConstraints();
		// Captured before Reset, because Reset moves the object back to this position.
		initPosition = transform.position;

		Reset();

		commData = gameObject.GetComponent<CommandData>();
		
		if (commData)
		{
			tweenTime = commData.tweenTime;
		}
		else
		{
			Debug.LogWarning("CommandData component not found on '" + gameObject.name + "'");
		}
	}

	// Update is called once per frame
	void Update()
	{
		// Reverses only when the target is more than 0.5 units away and the direction actually
		// changes, so a speed tween is not restarted every frame.
		if (OneAxisDistance(transform, target) > 0.5f && currentState == State.Walk)
		{
			if (OneAxisPosition(target) > OneAxisPosition(transform))
			{
				if (movementDirection != Moving.Forward)
				{
					MoveForward();
				}
			}
			else if (movementDirection != Moving.Backwards)
			{
				MoveBackwards();
			}
		}

		// Catches cases the check above misses, such as hSpeed being 0 or having the wrong sign,
		// but only while no turn is in progress.
		if (!isRotating && currentState == State.Walk)
		{
			if (OneAxisPosition(target) > OneAxisPosition(transform) && hSpeed <= 0f)
			{
				MoveForward();
			}
			else if (OneAxisPosition(target) < OneAxisPosition(transform) && hSpeed >= 0f)
			{
				MoveBackwards();
			}
		}

		// Dizzy lasts one frame: the speed is cut to slowSpeed, the state becomes Idle so this
		// block does not run again, and walking resumes after dizzyTime seconds.
		if (currentState == State.Dizzy)
		{
			SlowMoving(stopSpeed, slowSpeed);
			currentState = State.Idle;
			Invoke("ChangeStateToWalk", dizzyTime);
		}

		if (currentState != State.Return
			&& OneAxisDistance(transform, target) > minDistToMoveFaster)
		{
			// At 3.5 per second the multiplier goes from 1 to the default of 2 in about 0.29 s.
			faster = Mathf.MoveTowards(faster, fasterMultiplier, Time.deltaTime * 3.5f);
		}
		else
		{
			faster = Mathf.MoveTowards(faster, 1f, Time.deltaTime * 3f);
		}

		CurrentStateFunction();
	}

	private void FixedUpdate()
	{
		// Only the active axis gets velocity and Y is kept, so gravity and trap knock-ups still
		// act. For example, speed 2.5, hSpeed 1 and faster 2 give 5 units per second.
		GetComponent<Rigidbody>().velocity = new Vector3(activeAxis == axisEnum.X ? speed * hSpeed * faster : 0f, GetComponent<Rigidbody>().velocity.y, activeAxis == axisEnum.Z ? speed * hSpeed * faster : 0f);

		if (positiveDirection)
		{
			directionAngle =  0f;
		}
		else
		{
			directionAngle = 180f;
		}

		// startRotate is a one-shot request that is cleared whether or not a turn starts. A turn
		// already in progress is overridden only in Walk or Return.
		if (startRotate)
		{
			if (!isRotating || currentState == State.Walk || currentState == State.Return)
			{
				fromAngle = yRot;
				// For example, with forward false, deltaAngle 90 and positiveDirection true, the
				// target yaw is 180 + 90 + 0 = 270.
				toAngle = ((forward == true) ? 0 : 180) + deltaAngle + directionAngle;
				iTween.ValueTo(gameObject,
				               iTween.Hash("from", fromAngle,
				            "to", toAngle,
				            "time", rotateSpeed,
				            "onstart", "startToValueRot",
				            "oncomplete", "completeToValueRot",
				            "onupdate", "updateToValueRot"));
			}
			startRotate = false;
		}

		if (animator)
		{
			animator.SetFloat("Speed", Mathf.Abs(hSpeed));
		}
	}

	void OnCollisionEnter(Collision collision)
	{
		//IF COLLIDE PLAYER
		if (collision.gameObject.tag == "Player" && currentState != State.Dizzy && currentState != State.Idle)
		{
			Debug.Log("Bum to Player > " + Time.time);

			var playerController = collision.gameObject.GetComponent<CustomCharacterController>();

			// A player whose controls are already disabled is ignored, so one catch cannot be
			// scored twice.
			if (!playerController.m_DisabledControls)
			{
                Main.m_Instance.Get<Analitics>().SaveEnemyhitTime();
                Main.m_Instance.Get<Analitics>().AddEnemieHitCount();

				// This is set to Walk first, then immediately replaced by Return on the next call.
				currentState = State.Walk;//parinktas zaidejas
				playerController.GetHit (transform.position);
				playerController.DisableControls(true, 100f);

				ChangeStateToReturn();

				NamasScene scene = Registry.scene.GetComponent<NamasScene>();

				scene.playerWasCaught = true;

				scene.FadeIn(delegate
				{
					Application.LoadLevel(Registry.levelSceneNames[(Registry.Levels)Registry.currentLevel]);
				}, false);

				scene.HideKey();
				scene.ResetKey();
				// Stops further contact with the player; Reset turns collision back on.
				Physics.IgnoreCollision(collision.collider, GetComponent<Collider>());

				if (swapSound)
				{
					swapSound.GetComponent<BaseAction>().Execute();
				}
			}
		}
	}

	void OnTriggerEnter(Collider collider)
	{
		if (collider.gameObject.tag == "Trap" && currentState != State.Dizzy && currentState != State.Idle)
		{
			// Any trap hit throws the enemy upward. While returning, it is not stunned and is
			// instead pushed toward the negative end of its axis.
			GetComponent<Rigidbody>().AddForce(Vector3.up * 500f);

			if (currentState != State.Return)
			{
				ChangeStateToDizzy();
			}
			else
			{
				GetComponent<Rigidbody>().AddForce(-(activeAxis == axisEnum.X ? Vector3.right : Vector3.forward) * 600f);
			}
		}
	}

	public void WakeUp()
	{
		// WAKE_UP schedules Idle after 2.5 s, and Idle turns on chasing by setting Walk.
		ChangeState(EnemyStates.WAKE_UP);

		Move();
		forward = true;
		startRotate = true;
	}

	public void Idle()
	{
		// While returning, the delayed Idle call is ignored so the enemy keeps heading home.
		if (currentState != State.Return)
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
		else if (currentState != State.Rest)
		{
			ChangeState(EnemyStates.RUN);
		}		
	}

	/// <summary>
	/// Has the same effect as ChangeStateToReturn.
	/// </summary>
	public void Return()
	{
		{
			currentState = State.Return;
			ChangeState(EnemyStates.RETURN);
		}
	}

	/// <summary>
	/// Maps a state code to the per-frame function. Only SLEEP sets currentState itself; for the
	/// other codes the caller sets it. WAKE_UP and TRAP schedule Idle, and RETURN also changes turn
	/// speed, the key, the movement and the animation speed. An unknown code leaves the current
	/// function in place.
	/// </summary>
	public void ChangeState(int state)
	{
		switch (state)
		{
			case EnemyStates.SLEEP:
				if (debugLog)
				{
					Debug.Log("SLEEP > " + Time.time);
				}
				currentState = State.Rest;
				CurrentStateFunction = SleepStateFunction;
				break;

			case EnemyStates.WAKE_UP:
				if (debugLog)
				{
					Debug.Log("WAKE_UP > " + Time.time);
				}
				CurrentStateFunction = WakeUpStateFunction;
				Invoke("Idle", 2.5f);
				break;

			case EnemyStates.IDLE:
				if (debugLog)
				{
					Debug.Log("IDLE > " + Time.time);
				}
				CurrentStateFunction = IdleStateFunction;
				break;

			case EnemyStates.RUN:
				if (debugLog)
				{
					Debug.Log("RUN > " + Time.time);
				}
				CurrentStateFunction = RunStateFunction;
				break;

			case EnemyStates.CRAWL:
				if (debugLog)
				{
					Debug.Log("CRAWL > " + Time.time);
				}
				CurrentStateFunction = CrawlStateFunction;
				break;

			case EnemyStates.TRAP:
				if (debugLog)
				{
					Debug.Log("TRAP > " + Time.time);
				}
				CurrentStateFunction = TrapStateFunction;
				Invoke("Idle", dizzyTime);
				break;

			case EnemyStates.RETURN:
				if (debugLog)
				{
					Debug.Log("RETURN > " + Time.time);
				}
				// Turns in Return take twice as long, because rotateSpeed is used as the tween
				// time.
				rotateSpeed *= 2f;
				ShowKey();
				GoHome();
				animator.speed = AnimSpeed / 2f;
				CurrentStateFunction = ReturnStateFunction;
				break;

			default:
				if (debugLog)
				{
					Debug.Log("Default case > " + Time.time);
				}
				break;
		}		
	}

	/// <summary>
	/// The per-frame functions below only set Animator booleans, and each is skipped when there is
	/// no Animator.
	/// </summary>
	private void SleepStateFunction()
	{
		if (debugLog)
		{
			Debug.Log("Meska in SLEEP > " + Time.time);
		}

		if (animator)
		{
			animator.SetBool("IsSleeping", true);
		}
	}

	private void WakeUpStateFunction()
	{
		if (debugLog)
		{
			Debug.Log("Meska in WAKE_UP > " + Time.time);
		}

		if (animator)
		{
			animator.SetBool("IsSleeping", false);
			animator.SetBool("WakeUp", true);
		}
	}

	private void IdleStateFunction()
	{
		if (debugLog)
		{
			Debug.Log("Meska in IDLE > " + Time.time);
		}

		if (animator)
		{
			animator.SetBool("WakeUp", false);
			animator.SetBool("Trap", false);
		}
	}

	private void RunStateFunction()
	{
		if (debugLog)
		{
			Debug.Log("Meska in RUN > " + Time.time);
		}

		if (animator)
		{
			animator.SetBool("WakeUp", false);
			animator.SetBool("Crawl", false);
			animator.SetBool("Trap", false);
		}
	}

	private void CrawlStateFunction()
	{
		if (debugLog)
		{
			Debug.Log("Meska in CRAWL > " + Time.time);
		}

		if (animator)
		{
			animator.SetBool("Crawl", true);
			animator.SetBool("Trap", false);
		}
	}

	private void TrapStateFunction()
	{
		if (debugLog)
		{
			Debug.Log("Meska in TRAP > " + Time.time);
		}

		if (animator)
		{
			animator.SetBool("Trap", true);
		}
	}

	private void ReturnStateFunction()
	{
		if (debugLog)
		{
			Debug.Log("Meska in RETURN > " + Time.time);
		}

		if (animator)
		{
			animator.SetBool("Trap", false);
		}
	}


	/// <summary>
	/// Called by name after dizzyTime. It restarts full speed in the current sign of hSpeed. If
	/// hSpeed is exactly 0, no tween starts here, and Update's correction block picks a direction.
	/// </summary>
	public void ChangeStateToWalk()
	{
		if (currentState != State.Return)
		{
			currentState = State.Walk;
			ChangeState(EnemyStates.RUN);
			if (OneAxisPosition(target) > OneAxisPosition(transform))
			{
				forward = true;
			}
			else
			{
				forward = false;
			}
			if (hSpeed < 0f)
			{
				StartMoving(-1f, flipSpeed);
			}
			if (hSpeed > 0f)
			{
				StartMoving(1f, flipSpeed);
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
		{			
			StartMoving(1f, flipSpeed);
		}
	}

	public void MoveBackwards()
	{
		movementDirection = Moving.Backwards;
		forward = false;
		startRotate = true;
		{
			StartMoving(-1f, flipSpeed);
		}
	}

	/// <summary>
	/// Retreats at a fifth of full speed. A turn is requested only if the enemy was facing forward,
	/// so an enemy already facing backwards does not turn again.
	/// </summary>
	public void GoHome()
	{
		movementDirection = Moving.Backwards;
		bool oldVal = forward;
		forward = false;
		startRotate = oldVal;
		StartMoving(-0.2f, flipSpeed);
	}

	/// <summary>
	/// Tweens hSpeed from its current value to val over tim seconds; updateToValue writes each
	/// step.
	/// </summary>
	public void StartMoving(float val, float tim)
	{
		iTween.ValueTo(gameObject,
		               iTween.Hash("from", hSpeed,
		            "to", val,
		            "time", tim,
		            "onstart", "startToValue",
		            "oncomplete", "completeToValue",
		            "onupdate", "updateToValue"));
	}

	public void StopMoving(float tim)
	{
		iTween.ValueTo(gameObject,
		               iTween.Hash("from", hSpeed,
		            "to", 0,
		            "time", tim,
		            "onstart", "startToValue",
		            "oncomplete", "completeToValue",
		            "onupdate", "updateToValue"));
	}


	public void SlowMoving(float tim, float _to)
	{
		// Keeps the current sign. For example, with hSpeed -1, stopSpeed 0.3 and slowSpeed 0.2,
		// hSpeed eases to -0.2 over 0.3 s.
		if (hSpeed < 0f)
		{
			_to = -_to;
		}

		iTween.ValueTo(gameObject,
		               iTween.Hash("from", hSpeed,
		            "to", _to,
		            "time", tim,
		            "onstart", "startToValue",
		            "oncomplete", "completeToValue",
		            "onupdate", "updateToValue"));
	}

	public void Reset()
	{
		Debug.Log("Benas > Reset()");

		HideKey();

		forward = false;
		// Halves rotateSpeed on each call.
		rotateSpeed *= 0.5f;
		// For example, on the X axis with positiveDirection true, yRot = 180 + 90 + 0 = 270. On Z
		// with positiveDirection false, 180 + 0 + 180 = 360 wraps to 0. The largest value, 450,
		// wraps to 90.
		deltaAngle = (activeAxis == axisEnum.X) ? 90 : 0;
		directionAngle = positiveDirection ? 0f : 180f;
		if (forward)
		{
			yRot = 0f + deltaAngle + directionAngle;
		}
		else
		{
			yRot = 180f + deltaAngle + directionAngle;
		}
		if (yRot >= 360)
		{
			yRot -= 360;
		}
		transform.eulerAngles = new Vector3(0f, yRot, 0f);
		transform.position = initPosition;

		ChangeState(EnemyStates.SLEEP);

		if (Registry.player)
		{
			Physics.IgnoreCollision(Registry.player.GetComponent<Collider>(), GetComponent<Collider>(), false);
		}
		// Stopping the tweens means the completion callbacks never run, so isRotating and hSpeed
		// are cleared here by hand.
		iTween.Stop(gameObject);
		isRotating = false;
		hSpeed = 0f;

		if (animator)
		{
			animator.speed = AnimSpeed;
			animator.SetBool("WakeUp", false);
			animator.SetBool("Crawl", false);
			animator.SetBool("Trap", false);
		}
	}

	#region ITweenCallbacks

	void startToValue()
	{
	}

	void completeToValue()
	{
		// A speed under 0.05 counts as stopped, which lets Update's first block start either
		// direction again.
		if (Mathf.Abs(hSpeed) < 0.05f)
		{
			movementDirection = Moving.None;
		}
	}

	void updateToValue(float newValue)
	{
		hSpeed = newValue;
	}

	/// <summary>
	/// isRotating is true only between a turn tween's start and completion, and Update holds off
	/// its direction correction during that time.
	/// </summary>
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
		transform.eulerAngles = new Vector3(0f, yRot, 0f);
	}

	#endregion

	private void HideKey()
	{
		if (key)
		{
			key.SetActive(false);
		}
	}

	private void ShowKey()
	{
		// The key appears only if the player's Inventory holds the scene's keyPart. This needs
		// Registry.player and Registry.scene.
		if (key && Registry.player.GetComponent<Inventory>().ItemExists(Registry.scene.GetComponent<NamasScene>().keyPart))
		{
			key.SetActive(true);
		}
	}

	/// <summary>
	/// Frees the active axis and freezes the other one, leaving all other constraint flags as they
	/// were.
	/// </summary>
	private void UpdateConstraints()
	{
		if (activeAxis == axisEnum.X)
		{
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
	/// Returns the absolute difference of the two objects along the active axis.
	/// </summary>
	private float OneAxisDistance(Transform obj1, Transform obj2)
	{
		if (activeAxis == axisEnum.X)
		{
			return Vector2.Distance(new Vector2(obj1.position.x, 0f), new Vector2(obj2.position.x, 0f));
		}
		else
		{
			return Vector2.Distance(new Vector2(obj1.position.z, 0f), new Vector2(obj2.position.z, 0f));
		}
	}

	private float OneAxisPosition(Transform obj)
	{
		return (activeAxis == axisEnum.X) ? obj.position.x : obj.position.z;
	}

	/// <summary>
	/// Applies the CommandData position and rotation as offsets from the current pose over
	/// tweenTime, cancelling earlier LeanTween motion first. A zero offset is skipped, and nothing
	/// happens without CommandData.
	/// </summary>
	public void Move()
	{
		if (commData)
		{
			LeanTween.cancel(gameObject);

			if (commData.position != Vector3.zero)
			{
				Vector3 pos = transform.position + commData.position;

				LeanTween.move(gameObject, pos, tweenTime, optional);
			}

			if (commData.rotation != Vector3.zero)
			{
				Vector3 angles = transform.eulerAngles + commData.rotation;

				LeanTween.rotate(gameObject, angles , tweenTime, optional);
			}
		}
	}
}
