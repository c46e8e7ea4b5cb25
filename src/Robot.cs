/*
 * Patrol enemy that walks back and forth along the world X or Z axis, from leftDistance behind to
 * rightDistance ahead of its spawn point, by setting Rigidbody velocity in Update. With smart
 * enabled it casts a ray ahead, and while alerted one behind, for objects tagged smart.target. A
 * target ahead stops it turning back at its bounds, and a target behind turns it round. Dizzy
 * pauses it through the waitToStart countdown, turns it, shifts it sideways and drops the coin;
 * the waitToStart setter undoes this at zero. Several properties have side effects, so state
 * changes go through them rather than through the backing fields.
 */
using System.Collections;
using UnityEngine;

public class Robot : CallaNixObject {
	#region Constant
	/// <summary>
	/// Yaw angles the robot faces: on the X axis 90 forward and 270 back, on the Z axis 0 and 180.
	/// GetDizzyRotationDegree picks between the dizzy angles.
	/// </summary>
	const float X_AXIS_FORWARD_ROTATION_DEGREE      = 90f;
	const float X_AXIS_BACKWARDS_ROTATION_DEGREE    = 270f;
	const float Z_AXIS_FORWARD_ROTATION_DEGREE      = 0f;
	const float Z_AXIS_BACKWARDS_ROTATION_DEGREE    = 180f;
	const float X_AXIS_DIZZY_ROTATION_DEGREE        = 180f;
	const float Z_AXIS_DIZZY_ROTATION_DEGREE        = 90f;
	const float DIZZY_TIME                          = 5f;
	#endregion

	#region Public variables
	public           bool       play = true;
	public           bool       _forward = true;
	public           bool       _positiveDirection = true;
	public           float      speed = 2.5f;
	public           float      leftDistance = 2f;
	public           float      rightDistance = 2f;
	public           float      rotationSpeed = .5f;
	public           bool       _isStanding = true;
	/// <summary>
	/// Seconds left before Move may run; Update counts it down, so the default 0.5 keeps the robot
	/// still for half a second after spawning.
	/// </summary>
	public           float      _waitToStart = .5f;
	public           float      dizzyDistance = 1f;
	public           float      rayYPos = .25f;
	public           float      gizmosOffsetY = -.2f;
	#endregion

	#region Private variables
	protected        Animator           animator;
	public           GameObject         wheel;
	public           GameObject         coin;
	public           axisEnum           _activeAxis;

	int                direction;
	bool               useFPS;
	float              hSpeed;
	Vector3            initHPosition;
	int                rotation_tween_id;
	/// <summary>
	/// Sight settings for the raycasts and the alert countdown.
	/// </summary>
	[System.Serializable]
	public class Smart {
		public bool enabled;
        public bool _alert;
		public string target = "Player";
		public float _rayLength = 5f;
		public float alertTime = 3f;
		public float timeLeftForAlert;
		
		/// <summary>
		/// Clamps to at least 1, e.g. 0.4 becomes 1.
		/// </summary>
		public float rayLength {
			get {
				return _rayLength;
			}
			set {
				_rayLength = value < 1f ? 1f : value;
			}
		}
		
		/// <summary>
		/// Setting true re-arms the countdown to alertTime (3 s by default) on every sighting;
		/// setting false zeroes it.
		/// </summary>
		public bool alert {
			get {
				return _alert;
			}
			set {
				_alert = value;
				timeLeftForAlert = _alert ? alertTime : 0;
			}
		}
	}
	
	public Smart       smart;
	GameObject         alert_sign;
	
	bool               targetInFwRay;
	bool               targetInBackRay;

	public           bool       isDizzy;
	Vector3            dizzyStartPos;
	int                dizzy_tween_id;
	bool               inEditor = true;
	public enum        axisEnum { X, Z };
	#endregion

	#region Properties
	/// <summary>
	/// Changing the axis also updates the Rigidbody constraints so the robot can only slide along
	/// the new axis.
	/// </summary>
	axisEnum activeAxis {
		get { return _activeAxis; }
		set {
			_activeAxis = value;
			UpdateConstraints();
		}
	}

	/// <summary>
	/// The turn tween starts only on an actual change, so assigning the current value does not
	/// restart it.
	/// </summary>
	bool forward {
		get { return _forward; }
		set {
			if(_forward != value) RotateTo(ChangeRotationDegree(value));
			_forward = value;
			direction = GetDirection();
		}
	}

	bool positiveDirection {
		get { return _positiveDirection; }
		set {
			_positiveDirection = value;
			direction = GetDirection();
		}
	}

	/// <summary>
	/// The wheel is switched only on a change and runs while the robot is not standing.
	/// </summary>
	bool isStanding {
		get { return _isStanding; }
		set {
			if(value != isStanding) EnableWheel(!value);
			_isStanding = value;
		}
	}

	/// <summary>
	/// WaitTimeIsZero fires only on the step from non-zero to exactly zero. Update clamps the
	/// countdown to 0, so this happens once per countdown.
	/// </summary>
	float waitToStart {
		get { return _waitToStart; }
		set {
			if(value == 0 && _waitToStart != 0) WaitTimeIsZero();
			_waitToStart = value;
		}
	}
	#endregion

	/// <summary>
	/// Searches direct children only for the alert sign and hides it. It also fixes an inspector
	/// ray length below 1, which bypassed the clamping setter.
	/// </summary>
	void Awake () {
		commandsArray = new string[] { "Play", "Stop", "Dizzy" };

		foreach(Transform item in transform) {
			if(item.gameObject.name == "alert_sign") {
				alert_sign = item.gameObject;
				alert_sign.SetActive(false);
				break;
			}
		}

		if(smart.rayLength < 1) smart.rayLength = 1;
	}

	void Start () {
		direction = GetDirection();
		UpdateConstraints();
		initHPosition = GetInitHPosition();
		// From here on OnDrawGizmos stops re-reading initHPosition, so the drawn patrol range
		// stays at the spawn point.
		inEditor = false;
		FlipTo(ChangeRotationDegree(forward));
		// Sign of the velocity along the axis: +1 while facing forward, -1 otherwise.
		hSpeed = (forward ? 1 : -1);

		animator = GetComponent<Animator>();

		if(wheel) {
			// The value scales with 1/speed, e.g. the default 2.5 gives 0.96.
			wheel.GetComponent<Rotate>().timeSec = new Vector3(0, 2.4f / speed, 0);
			EnableWheel(!isStanding);
		}

		// The coin takes on the patrol axis and direction and stays hidden until DropCoin.
		if(coin) {
			coin.GetComponent<Coin>().activeAxis = activeAxis == axisEnum.X ? Coin.axisEnum.X : Coin.axisEnum.Z;
			coin.GetComponent<Coin>().positiveDirection = positiveDirection;

			CircularMovement circularMovement = coin.GetComponent<CircularMovement>();
			if(circularMovement) {
				circularMovement.activeAxis = activeAxis == axisEnum.X ? CircularMovement.axisEnum.X : CircularMovement.axisEnum.Z;
				circularMovement.UpdateInitPosition(transform.position + new Vector3(0, 1.5f, 0));
			}

			coin.SetActive(false);
		}
	}
	
	void Update () {
		// The robot moves only while playing, past the start wait and not dizzy. Otherwise it
		// counts the wait down and is marked standing.
		if(play && waitToStart <= 0 && !isDizzy) {
			if(smart.enabled) {
				FindTargetFw();
				if(smart.alert) FindTargetBack();
				else targetInBackRay = false;
				// When the countdown runs out the alert is dropped; each new sighting re-arms it
				// through SetAlert.
				if(smart.timeLeftForAlert > 0) smart.timeLeftForAlert -= Time.deltaTime;
				else if(smart.alert) SetAlert(false);
			}

			Move();
		} else {
			if(waitToStart > 0) {
				waitToStart -= Time.deltaTime;
				waitToStart = waitToStart < 0 ? 0 : waitToStart;
			}
			isStanding = true;
		}

		// While the coin is still carried, its circle centre follows 1.5 units above the robot.
		if(coin) {
			CircularMovement circularMovement = coin.GetComponent<CircularMovement>();
			if(circularMovement) circularMovement.UpdateInitPosition(transform.position + new Vector3(0, 1.5f, 0));
		}

		if(animator) {
			animator.SetBool("Alert", smart.alert);
			animator.SetBool("Dizzy", isDizzy);
		}
	}

	void Move() {
		bool moveToRight;
		bool moveToLeft;
		float robotPosition = activeAxis == axisEnum.X ? transform.position.x : transform.position.z;
		float initPosition = activeAxis == axisEnum.X ? initHPosition.x : initHPosition.z;

		// E.g. with a spawn at 0 and rightDistance 2, the robot turns back at 2 or more while
		// facing forward. If the target is in the front ray, moveToRight stays true instead and
		// the velocity is not reassigned this frame.
		moveToRight = robotPosition >= (initPosition + rightDistance) && forward;
		if(moveToRight && !targetInFwRay) {
			moveToRight = false;
			forward = false;
			hSpeed = -1;
		}
		
		moveToLeft = robotPosition <= (initPosition - leftDistance) && !forward;
		if(moveToLeft && !targetInFwRay) {
			moveToLeft = false;
			forward = true;
			hSpeed = 1;
		}
		
		// A target behind turns the robot on every frame it is seen. On the next frame the front
		// ray, now cast the new way, takes over.
		if(targetInBackRay) {
			forward = !forward;
			hSpeed = BoolToDirection(forward);
		}
		
		// Velocity keeps the current vertical speed and zeroes the cross axis.
		if(!moveToLeft && !moveToRight) {
			if(activeAxis == axisEnum.X) {
				GetComponent<Rigidbody>().velocity = new Vector3(speed * hSpeed, GetComponent<Rigidbody>().velocity.y, 0);
			} else {
				GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, speed * hSpeed);
			}
            
            // Leaving a standing state re-aims the robot at its travel direction, and the
            // isStanding setter then starts the wheel.
            if(isStanding) RotateTo(ChangeRotationDegree(forward));
            isStanding = false;
		} else {
			isStanding = true;
		}
	}

	/// <summary>
	/// Tweens the yaw from the current angle to degree over rotationSpeed seconds with ease-out,
	/// passing each value to FlipTo by name.
	/// </summary>
	void RotateTo(float degree) {
		Hashtable args = new Hashtable();
		args.Add("ease", LeanTweenType.easeOutQuad);

		// A running turn is cancelled first, except when its id equals dizzy_tween_id.
		if(rotation_tween_id != dizzy_tween_id) LeanTween.cancel(gameObject, rotation_tween_id);

		if(isDizzy) Debug.Log(">>>>> From " + transform.eulerAngles.y + " to " + degree);
		rotation_tween_id = LeanTween.value(gameObject, "FlipTo", transform.eulerAngles.y, degree, rotationSpeed, args);
	}

	void FlipTo(float degree) {
		// Sets the full Euler angles, so any tilt on X or Z is cleared.
		transform.eulerAngles = new Vector3(0, degree, 0);
	}

	float ChangeRotationDegree(bool fw) {
		if(activeAxis == axisEnum.X) {
			return fw ? X_AXIS_FORWARD_ROTATION_DEGREE : X_AXIS_BACKWARDS_ROTATION_DEGREE;
		} else {
			return fw ? Z_AXIS_FORWARD_ROTATION_DEGREE : Z_AXIS_BACKWARDS_ROTATION_DEGREE;
		}
	}

	/// <summary>
	/// With to true, stores the current position with the cross-axis coordinate reset to the spawn
	/// value, then tweens sideways by dizzyDistance. With false, it tweens back to that stored
	/// point and ends dizziness right away, before the move finishes.
	/// </summary>
	void MoveToDizzyPos(bool to) {
		var position = transform.position;
		if(activeAxis == axisEnum.X) position = new Vector3(position.x, position.y, initHPosition.z);
		else position = new Vector3(initHPosition.x, position.y, position.z);

		if(to) dizzyStartPos = position;
		else position = dizzyStartPos;

		if(activeAxis == axisEnum.X) {
			// E.g. on the X axis, with spawn z 0, dizzyDistance 1 and positiveDirection true, the
			// target z is 1. On the Z axis the x offset has the opposite sign.
			if(to) position = new Vector3(transform.position.x, transform.position.y, initHPosition.z + dizzyDistance * BoolToDirection(positiveDirection));
		} else {
			if(to) position = new Vector3(initHPosition.x - dizzyDistance * BoolToDirection(positiveDirection), transform.position.y, transform.position.z);
		}

		Hashtable args = new Hashtable();
		if(to) args.Add("ease", LeanTweenType.easeOutQuad);
		if(!to) isDizzy = false;

		if(rotation_tween_id != dizzy_tween_id) LeanTween.cancel(gameObject, dizzy_tween_id);
		dizzy_tween_id = LeanTween.move(gameObject, position, rotationSpeed, args);
	}

	void OnCompleteDizzyFrom () {
		isDizzy = false;
	}

	/// <summary>
	/// Runs when a countdown reaches zero: a dizzy robot returns to its path and faces its travel
	/// direction. After the initial start wait it does nothing.
	/// </summary>
	void WaitTimeIsZero () {
		if(isDizzy) {
			MoveToDizzyPos(false);
			RotateTo(ChangeRotationDegree(forward));
		}
	}

	/// <summary>
	/// Only the first collider hit counts, so anything in between hides the target. The ray follows
	/// the world axis times the facing sign, whatever positiveDirection is.
	/// </summary>
	void FindTargetFw() {
		var origin = transform.position + Vector3.up * rayYPos;
		var rayDirection = activeAxis == axisEnum.X ? Vector3.right : Vector3.forward;
		RaycastHit hit;
		
		{
			if(Physics.Raycast(origin, (rayDirection * BoolToDirection(forward)), out hit, smart.rayLength)) {
				string hitTag = hit.collider.gameObject.tag;
				if(hitTag == smart.target) {
					SetAlert(true);
					targetInFwRay = true;
				} else {
					targetInFwRay = false;
				}
				
				Debug.DrawLine(origin, hit.point, Color.green);
			} else {
				targetInFwRay = false;
			}
		}
	}

	void FindTargetBack() {
		var origin = transform.position + Vector3.up * rayYPos;
		var rayDirection = activeAxis == axisEnum.X ? Vector3.right : Vector3.forward;
		RaycastHit hit;
		
		{
			// Same cast in the opposite direction; Update calls this only while alerted.
			if(Physics.Raycast(origin, (-rayDirection * BoolToDirection(forward)), out hit, smart.rayLength)) {
				string hitTag = hit.collider.gameObject.tag;
				if(hitTag == smart.target) {
					SetAlert(true);
					targetInBackRay = true;
				} else {
					targetInBackRay = false;
				}
				
				Debug.DrawLine(origin, hit.point, Color.yellow);
			} else {
				targetInBackRay = false;
			}
		}
	}

	/// <summary>
	/// Does nothing when smart is disabled. The sign is toggled only on a change, but the alert
	/// setter re-arms the countdown on every call with true.
	/// </summary>
	void SetAlert(bool val) {
		if(smart.enabled) {
			if(smart.alert != val && alert_sign) alert_sign.SetActive(val);
			smart.alert = val;
		}
	}

	/// <summary>
	/// Starts or stops the wheel through its CallaNixObject command interface.
	/// </summary>
	void EnableWheel(bool val) {
		if(wheel) {
			if(val) wheel.GetComponent<CallaNixObject>().ExecuteCommand("Play", null);
			else wheel.GetComponent<CallaNixObject>().ExecuteCommand("Stop", null);
		}
	}

	/// <summary>
	/// A touch from the target while not dizzy records a hit for analytics, passes the robot's
	/// position to the target's GetHit and alerts the robot. The target is expected to carry a
	/// CustomCharacterController.
	/// </summary>
	void OnCollisionEnter(Collision collision) {
		if(collision.gameObject.tag == smart.target && !isDizzy) {
			Main.m_Instance.Get<Analitics>().SaveEnemyhitTime();
			Main.m_Instance.Get<Analitics>().AddEnemieHitCount();

			collision.gameObject.GetComponent<CustomCharacterController>().GetHit(transform.position);
			SetAlert(true);
		}
	}

	public void Play() {
		play = true;
	}

	public void Stop() {
		play = false;
	}

	/// <summary>
	/// Repeated calls while dizzy are ignored. Setting waitToStart to 5 pauses Move until Update
	/// counts it back to zero.
	/// </summary>
	public void Dizzy() {
		if(!isDizzy) {
			isDizzy = true;
			waitToStart = DIZZY_TIME;
			SetAlert(false);
			RotateTo(GetDizzyRotationDegree());
			MoveToDizzyPos(true);
			
			if(coin) DropCoin();
		}
	}

	/// <summary>
	/// Re-parents the coin to the robot's parent so it no longer follows the robot. Clearing the
	/// field means the coin is dropped only once and Update stops moving its anchor.
	/// </summary>
	void DropCoin() {
		CircularMovement circularMovement = coin.GetComponent<CircularMovement>();
		if(circularMovement) {
			circularMovement.UpdateInitPosition(transform.position + new Vector3(0, 1.5f, 0));
			circularMovement.play = true;
		}

		coin.transform.parent = transform.parent;
		coin.SetActive(true);
		coin = null;
	}

	/// <summary>
	/// The bit operations leave every other constraint flag as it was.
	/// </summary>
	void UpdateConstraints () {
		if(activeAxis == axisEnum.X) {
			GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionX;
			GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionZ;
		} else {
			GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionX;
			GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionZ;
		}
	}

	Vector3 GetInitHPosition () {
		return transform.position;
	}

	/// <summary>
	/// E.g. facing back on a positive path gives -1 * 1 = -1.
	/// </summary>
	int GetDirection () {
		return BoolToDirection(forward) * BoolToDirection(positiveDirection);
	}
	
	int BoolToDirection (bool param) {
		return param ? 1 : -1;
	}

	/// <summary>
	/// E.g. on the Z axis with positiveDirection false this gives 90 + 180 = 270.
	/// </summary>
	float GetDizzyRotationDegree () {
		float degree = activeAxis == axisEnum.X ? X_AXIS_DIZZY_ROTATION_DEGREE : Z_AXIS_DIZZY_ROTATION_DEGREE;
		return positiveDirection ? degree : degree + 180f;
	}

	/// <summary>
	/// Draws the patrol range as a red line with 0.5-unit end ticks, offset vertically by
	/// gizmosOffsetY.
	/// </summary>
	void OnDrawGizmos() {
		float stickSize = .5f;
		if(inEditor) initHPosition = GetInitHPosition();

		Gizmos.color = Color.red;
		Vector3 min, max;
		float offsetY = gizmosOffsetY;

		if(activeAxis == axisEnum.X) {
			min = new Vector3(initHPosition.x - leftDistance, transform.position.y + offsetY, transform.position.z);
			max = new Vector3(initHPosition.x + rightDistance, transform.position.y + offsetY, transform.position.z);
		} else {
			min = new Vector3(transform.position.x, transform.position.y + offsetY, initHPosition.z - leftDistance);
			max = new Vector3(transform.position.x, transform.position.y + offsetY, initHPosition.z + rightDistance);
		}
		
		Gizmos.DrawLine(min, max);
		Gizmos.DrawLine(min + new Vector3(0, stickSize * .5f, 0), min - new Vector3(0, stickSize * .5f, 0));
		Gizmos.DrawLine(max + new Vector3(0, stickSize * .5f, 0), max - new Vector3(0, stickSize * .5f, 0));
	}
}
