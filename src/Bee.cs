/*
 * Moves a bee along a closed Lissajous-style loop around its starting point. spd turns timeSec
 * into degrees per second, Update accumulates degree, and GetNewPosition maps that degree onto the
 * X or Z plane. When smart is enabled, raycasts along the movement axis raise a timed alert, and a
 * target seen behind the bee turns it around. Touching an object tagged smart.target hits it.
 * Dizzy() knocks the bee up, flips it, drops its coin and starts the waitToStart countdown with
 * isDizzy still set, so the bee is destroyed when that countdown ends.
 */
using UnityEngine;
using System.Collections;
using System;

public class Bee : CallaNixObject {

	private const float X_AXIS_FORWARD_ROTATION_DEGREE = 0f;
	private const float X_AXIS_BACKWARDS_ROTATION_DEGREE = 180f;
	private const float Z_AXIS_FORWARD_ROTATION_DEGREE = -90f;
	private const float Z_AXIS_BACKWARDS_ROTATION_DEGREE = 90f;
	private const float X_AXIS_DIZZY_ROTATION_DEGREE = 90f;
	private const float Z_AXIS_DIZZY_ROTATION_DEGREE = 0f;
	
	/// <summary>
	/// Degrees-to-radians factor (π/180) used by GetNewPosition.
	/// </summary>
	private const float TO_RAD = 0.017453292f;
	
	protected Animator animator;

	public GameObject apelsinas;
	public GameObject coin;

	public enum axisEnum {X,Z};
	public axisEnum _activeAxis = axisEnum.X;
	/// <summary>
	/// Every write re-applies the Rigidbody position freezes so the body stays on the new movement
	/// plane.
	/// </summary>
	private axisEnum activeAxis {
		get {return _activeAxis;}
		set {
			_activeAxis = value;
			UpdateConstraints();
		}
	}
	public bool play = true;
	public bool _forward = true;
	public bool _positiveDirection = true;
	public float speed = 2.5f;
	public float leftDistance = 2f;
	public float rightDistance = 2f;
	private int direction;
	private float hSpeed;
	private Vector3 initHPosition;
	public float rotationSpeed = 0.5f;
	private int rotation_tween_id;
	/// <summary>
	/// A real change tweens the heading toward the new side; direction is recomputed on every
	/// write, even an unchanged one.
	/// </summary>
	private bool forward {
		get {
			return _forward;
		}
		set {
			if (_forward != value) {
				RotateTo (ChangeRotationDegree (value));
			}
			_forward = value;
			direction = GetDirection ();
		}
	}
	private bool positiveDirection {
		get {
			return _positiveDirection;
		}
		set {
			_positiveDirection = value;
			direction = GetDirection ();
		}
	}
	private bool isStanding {
		get {
			return _isStanding;
		}
		set {
			_isStanding = value;
		}
	}
	private bool _isStanding = true;
	public float _waitToStart = 0.5f;
	/// <summary>
	/// WaitTimeIsZero fires only on the step from nonzero to zero. Update clamps after subtracting,
	/// so a negative overshoot still lands on exactly 0 and triggers it once.
	/// </summary>
	private float waitToStart {
		get {
			return _waitToStart;
		}
		set {
			if (value == 0f && _waitToStart != 0f) {
				WaitTimeIsZero ();
			}
			_waitToStart = value;
		}
	}
	public Smart smart;
	public float DIZZY_TIME = 5f;
	
	private bool targetInFwRay;
	private bool targetInBackRay;
	public bool isDizzy;
	public float dizzyDistance = 1f;
	public float rayYPos = 0.25f;
	private Vector3 dizzyStartPos;
	private int dizzy_tween_id;

	public static event Action OnHitFromBee;

	/// <summary>
	/// Target-detection settings. Unity serializes the underscore fields directly, bypassing the
	/// property setters.
	/// </summary>
	[Serializable]
	public class Smart
	{
		public bool enabled;
		public string target = "Player";
		public bool _alert;
		public float _rayLength = 5f;
		public float alertTime = 3f;
		public float timeLeftForAlert;
		public float rayLength {
			get {
				return _rayLength;
			}
			set {
				// Ray length never drops below 1; Awake re-applies this because inspector values
				// skip the setter.
				_rayLength = value < 1f ? 1f : value;
			}
		}
		public bool alert {
			get {
				return _alert;
			}
			set {
				_alert = value;
				// Raising the alert restarts its countdown at alertTime, and clearing it zeroes
				// the countdown.
				timeLeftForAlert = _alert ? alertTime : 0f;
			}
		}
	}

	void Awake () {
		commandsArray = new string[] { "Play", "Stop", "Dizzy" };
		// Enforces the minimum ray length on a value that was serialized straight into _rayLength.
		if (smart.rayLength < 1f) {
			smart.rayLength = 1f;
		}
	}
	
	void Start () {
		direction = GetDirection ();
		UpdateConstraints ();
		initHPosition = GetInitHPosition ();
		inEditor = false;
		// Sets the starting heading instantly; later changes to forward tween through RotateTo
		// instead.
		FlipTo (ChangeRotationDegree (forward));
		hSpeed = forward ? 1 : -1;
		animator = GetComponent<Animator> ();
		if (coin) {
			// The coin copies the bee's plane and side, then stays hidden until DropCoin.
			coin.GetComponent<Coin> ().activeAxis = activeAxis == axisEnum.X ? Coin.axisEnum.X : Coin.axisEnum.Z;
			coin.GetComponent<Coin> ().positiveDirection = positiveDirection;
			CircularMovement coinCircularMovement = coin.GetComponent<CircularMovement> ();
			if (coinCircularMovement) {
				coinCircularMovement.activeAxis = activeAxis == axisEnum.X ? CircularMovement.axisEnum.X : CircularMovement.axisEnum.Z;
				coinCircularMovement.UpdateInitPosition (transform.position + new Vector3 (0f, 1.5f, 0f));
			}
			coin.SetActive (false);
		}
		// initPosition is the loop's centre; at degree 0 the bee sits radius*heightMultiplier
		// below it because cos(0)=1.
		initPosition = GetInitPosition ();
		transform.position = GetNewPosition (degree);
		UpdateSpeed ();

		if (apelsinas) {
			apelsinas.SetActive (false);
		}

	}
	[SerializeField]
	private float _timeSec = 6f;
	public float timeSec {
		get {
			return _timeSec;
		}
		set {
			_timeSec = value;
			UpdateSpeed ();
		}
	}
	public float widthMultiplier = 1f;
	public float heightMultiplier = 1f;
	
	public bool optimizeCalc = true;
	
	void Update () {
		// Path motion runs only while playing, after the start wait and when not dizzy; otherwise
		// the wait counts down and the bee stands.
		if (play && waitToStart <= 0f && !isDizzy) {
			if (smart.enabled) {
				FindTargetFw ();
				// The back ray is cast only while alerted, so targetInBackRay changes only during
				// an alert.
				if (smart.alert) {
					FindTargetBack ();
				}
				
				if (smart.timeLeftForAlert > 0f) {
					smart.timeLeftForAlert -= Time.deltaTime;
				} else if (smart.alert) {
					SetAlert (false);
				}
			}
			
			Move ();
			// Recomputing spd every frame lets inspector edits to _timeSec, which bypass the
			// setter, take effect.
			if (!optimizeCalc) {
				UpdateSpeed ();
			}
			degree += spd * Time.deltaTime;
			transform.position = GetNewPosition (degree);
		} else {
			if (waitToStart > 0f) {
				waitToStart -= Time.deltaTime;
				waitToStart = waitToStart < 0f ? 0f : waitToStart;
			}
			isStanding = true;
		}
		
		// Until dropped, the coin's circling centre follows 1.5 units above the bee.
		if (coin) {
			CircularMovement coinCircularMovement = coin.GetComponent<CircularMovement> ();
			if (coinCircularMovement) {
				coinCircularMovement.UpdateInitPosition (transform.position + new Vector3 (0f, 1.5f, 0f));
			}
		}
	

		if(animator)
		{
			animator.SetBool("Dizzy", isDizzy);
		}

	}
	
	private void UpdateSpeed () {
		// 114.59155 degrees is 2 radians, so over timeSec the sine argument in GetNewPosition
		// grows by 2aπ. For example, with timeSec=6, a=2 and b=3, the bee makes two horizontal and
		// three vertical swings and repeats every 6 s. A timeSec of 0 gives spd 0 and holds the
		// bee still.
		spd = timeSec != 0f ? 114.59155f / timeSec : 0f;		
	}
	
	private Vector3 GetInitPosition () {
		return transform.position;
	}
	
	[Range (1f, 10f)]
	public int a = 2;
	[Range (1f, 10f)]
	public int b = 3;
	public float radius = 1f;
	private float radian;
	
	private float spd;
	
	private Vector3 initPosition;
	
	private float xPos;
	private float yPos;
	private float zPos;
	
	/// <summary>
	/// Offsets from initPosition: sine of a·radian·π on the active horizontal axis, cosine of
	/// b·radian·π on Y. Integer a and b make the loop close at degree 114.59155.
	/// </summary>
	private Vector3 GetNewPosition (float deg) {
		radian = deg * TO_RAD;
		if (activeAxis == axisEnum.X) {
			xPos = initPosition.x - Mathf.Sin (radian * a * Mathf.PI) * radius * widthMultiplier;
			yPos = initPosition.y - Mathf.Cos (radian * b * Mathf.PI) * radius * heightMultiplier;
			zPos = initPosition.z;
		} else {
			xPos = initPosition.x;
			yPos = initPosition.y - Mathf.Cos (radian * b * Mathf.PI) * radius * heightMultiplier;
			zPos = initPosition.z - Mathf.Sin (radian * a * Mathf.PI) * radius * widthMultiplier;
		}
		return new Vector3 (xPos, yPos, zPos);
	}
	
	public float degree;
	
	/// <summary>
	/// The route depends only on degree, so flipping here changes the heading and the ray
	/// directions, not the path.
	/// </summary>
	void Move () {
		if (targetInBackRay) {
			forward = !forward;
			hSpeed = BoolToDirection (forward);
		}
		
	}
	
	void Move2 () {
		
	}
	
	/// <summary>
	/// Tweens the Y angle from its current value to degree over rotationSpeed seconds, with
	/// LeanTween calling FlipTo by name on each step.
	/// </summary>
	void RotateTo (float degree) {
		Hashtable args = new Hashtable ();
		args.Add ("ease", LeanTweenType.easeOutQuad);
		if (!isDizzy) {
			args.Add ("onComplete", "RotationComplete");
		}
		// Both tween ids start at 0; while they are equal the cancel is skipped, so the dizzy move
		// is not cancelled.
		if (rotation_tween_id != dizzy_tween_id) {
			LeanTween.cancel (gameObject, rotation_tween_id);
		}
		rotation_tween_id = LeanTween.value (gameObject, "FlipTo", transform.eulerAngles.y, degree, rotationSpeed, args);
		Debug.Log (gameObject.transform.eulerAngles.y + " > " + degree + " : " + Time.time);
	}

	private void RotationComplete ()
	{
	}

	void FlipTo (float degree) {
		transform.eulerAngles = new Vector3 (0f, degree, 0f);
	}

	/// <summary>
	/// X axis faces 0° forward and 180° back; Z axis faces -90° forward and 90° back.
	/// </summary>
	float ChangeRotationDegree(bool fw) {
		if (activeAxis == axisEnum.X) {
			return fw ? X_AXIS_FORWARD_ROTATION_DEGREE : X_AXIS_BACKWARDS_ROTATION_DEGREE;
		} else {
			return fw ? Z_AXIS_FORWARD_ROTATION_DEGREE : Z_AXIS_BACKWARDS_ROTATION_DEGREE;
		}
	}

	/// <summary>
	/// With to=true, records the return point and tweens sideways off the path by dizzyDistance.
	/// With to=false, tweens back to that point at the current height and clears isDizzy.
	/// </summary>
	void MoveToDizzyPos (bool to) {
		Vector3 pos = transform.position;
		if (activeAxis == axisEnum.X) {
			pos.z = initHPosition.z;
		} else {
			pos.x = initHPosition.x;
		}
		if (to) {
			dizzyStartPos = pos;
		} else {
			pos = new Vector3 (dizzyStartPos.x, transform.position.y, dizzyStartPos.z);
		}
		if (activeAxis == axisEnum.X) {
			if (to) {
				// Example: initHPosition.z=0, dizzyDistance=1 and positiveDirection true give
				// target z=1.
				pos = new Vector3 (transform.position.x, transform.position.y, initHPosition.z + dizzyDistance * BoolToDirection (positiveDirection));
			}
		} else {
			if (to) {
				pos = new Vector3 (initHPosition.x - dizzyDistance * BoolToDirection (positiveDirection), transform.position.y, transform.position.z);
			}
		}
		Hashtable args = new Hashtable ();
		if (to) {
			args.Add ("ease", LeanTweenType.easeOutQuad);
		}
		if (!to) {
			isDizzy = false;
			if (apelsinas) {
				apelsinas.SetActive (false);
			}
		}
		if (rotation_tween_id != dizzy_tween_id) {
			LeanTween.cancel (gameObject, dizzy_tween_id);
		}
		Debug.Log (gameObject.transform.position + " > " + pos + " : " + Time.time);
		dizzy_tween_id = LeanTween.move (gameObject, pos, rotationSpeed, args);
	}

	void OnCompleteDizzyFrom () {
		isDizzy = false;
	}

	/// <summary>
	/// Runs when the waitToStart countdown hits zero; a bee still dizzy then is destroyed.
	/// </summary>
	void WaitTimeIsZero () {
		if (isDizzy) {
			Destroy (gameObject);
		}
	}

	float GetDizzyRotationDegree () {
		float degree = activeAxis == axisEnum.X ? X_AXIS_DIZZY_ROTATION_DEGREE : Z_AXIS_DIZZY_ROTATION_DEGREE;
		// Example: Z axis with positiveDirection false gives 0+180=180.
		return positiveDirection ? degree : degree + X_AXIS_BACKWARDS_ROTATION_DEGREE; 
	}
	
	void FindTargetFw () {
		Vector3 rayStartPos = transform.position + Vector3.up * rayYPos;
		RaycastHit hit;
		string tag;
		// The ray's sign follows forward only, not positiveDirection.
		Vector3 rayDirection = activeAxis == axisEnum.X ? Vector3.right : Vector3.forward;
		if (Physics.Raycast (rayStartPos, rayDirection * BoolToDirection (forward), out hit, smart.rayLength)) {
			tag = hit.collider.gameObject.tag;
			if (tag == smart.target) {
				SetAlert (true);
				targetInFwRay = true;
			} else {
				targetInFwRay = false;
			}
			Debug.DrawLine (rayStartPos, hit.point, Color.green);
		} else {
			targetInFwRay = false;
		}
	}
	
	void FindTargetBack () {
		Vector3 rayStartPos = transform.position + Vector3.up * rayYPos;
		RaycastHit hit;
		string tag;
		Vector3 rayDirection = activeAxis == axisEnum.X ? Vector3.right : Vector3.forward;
		if (Physics.Raycast (rayStartPos, -rayDirection * BoolToDirection (forward), out hit, smart.rayLength)) {
			tag = hit.collider.gameObject.tag;
			if (tag == smart.target) {
				SetAlert (true);
				targetInBackRay = true;
			} else {
				targetInBackRay = false;
			}
			Debug.DrawLine (rayStartPos, hit.point, Color.yellow);
		} else {
			targetInBackRay = false;
		}
	}
	
	void SetAlert (bool val) {
		if (smart.enabled) {
			smart.alert = val;
		}
	}

	void OnCollisionEnter (Collision collision) {
		if (collision.gameObject.tag == smart.target && !isDizzy) {
			// The hit is recorded in analytics before the target's controller receives the bee's
			// position.
			Main.m_Instance.Get<Analitics>().SaveEnemyhitTime();
			Main.m_Instance.Get<Analitics>().AddEnemieHitCount();
			collision.gameObject.GetComponent<CustomCharacterController>().GetHit(transform.position);
			SetAlert (true);
		}
	}

	void OnTriggerEnter (Collider other) {
		if (other.gameObject.tag == smart.target && !isDizzy) {
			// The event is raised only when it has subscribers.
			if (OnHitFromBee != null) {
				OnHitFromBee ();
			}
			other.gameObject.GetComponent<CustomCharacterController>().GetHit(transform.position);
			SetAlert (true);
		}
	}
	
	public void Play () {
		play = true;
	}
	
	public void Stop () {
		play = false;
	}
	
	/// <summary>
	/// isDizzy is set before flipping forward, so the rotation tween gets no onComplete.
	/// waitToStart then both freezes path motion and schedules destruction.
	/// </summary>
	public void Dizzy () {
		if (!isDizzy) {
			isDizzy = true;
			waitToStart = DIZZY_TIME;
			SetAlert (false);
			forward = !forward;
			// Launches 2 units/s upward and one unit/s along the active axis, signed by the
			// post-flip direction.
			GetComponent<Rigidbody>().velocity = new Vector3(activeAxis == axisEnum.X ? GetDirection () : 0, 2f, activeAxis == axisEnum.Z ? GetDirection () : 0);
			if (apelsinas) {
				apelsinas.SetActive (true);
			}
			if (coin) {
				DropCoin ();
			}
		}
	}

	void DropCoin () {
		CircularMovement coinCircularMovement = coin.GetComponent<CircularMovement> ();
		if (coinCircularMovement) {
			coinCircularMovement.UpdateInitPosition (transform.position + new Vector3 (0f, 1.5f, 0f));
			coinCircularMovement.play = true;
		}
		// Reparenting lets the coin outlive the bee's destruction. Clearing the reference stops
		// Update from moving it and prevents a second drop.
		coin.transform.parent = transform.parent;
		coin.SetActive (true);
		coin = null;
	}
	
	private void UpdateConstraints () {
		if (activeAxis == axisEnum.X) {
			// X-axis motion frees X and freezes Z; the Z branch does the reverse.
			GetComponent<Rigidbody> ().constraints &= ~RigidbodyConstraints.FreezePositionX;
			GetComponent<Rigidbody> ().constraints |= RigidbodyConstraints.FreezePositionZ;
		} else {
			GetComponent<Rigidbody> ().constraints |= RigidbodyConstraints.FreezePositionX;
			GetComponent<Rigidbody> ().constraints &= ~RigidbodyConstraints.FreezePositionZ;
		}
	}
	
	private Vector3 GetInitHPosition () {
		return transform.position;
	}
	
	private int GetDirection () {
		// Product of the two signs: both true or both false give 1, and a single false gives -1.
		return BoolToDirection (forward) * BoolToDirection (positiveDirection);
	}
	
	private int BoolToDirection (bool param) {
		return param ? 1 : -1;
	}

	
	public float gizmosOffsetY = -0.2f;
	public int gizmosPathSegments = 72;
	private bool inEditor = true;

	void OnDrawGizmos () {
		if (inEditor) {
			// In the editor the centre tracks the object; after Start sets inEditor false, it
			// stays fixed at the play-start position.
			initPosition = GetInitPosition ();
		}
		Gizmos.color = Color.red;
		Gizmos.DrawLine (initPosition, GetNewPosition (0f));
		if (gizmosPathSegments < 3) {
			gizmosPathSegments = 3;
		}
		// Splits one full loop into equal steps, e.g. 72 segments give about 1.59 degrees each;
		// the last segment joins back to degree 0.
		float segmentDegree = 114.59155f / gizmosPathSegments;
		for (int i = 0; i < gizmosPathSegments; i++) {
			Vector3 pos1 = GetNewPosition (segmentDegree * i);
			Vector3 pos2 = i < gizmosPathSegments - 1 ? GetNewPosition (segmentDegree * (i + 1)) : GetNewPosition (0f);
			Gizmos.DrawLine (pos1, pos2);
		}
		Gizmos.color = Color.green;
		Gizmos.DrawLine (initPosition, GetNewPosition (degree));
		float markerRadius = .15f;
		Gizmos.DrawSphere (GetNewPosition (degree), markerRadius);
		
	}
}
