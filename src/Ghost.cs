/*
 * Moves an enemy back and forth along one world axis (X or Z) between its start position minus
 * leftDistance and plus rightDistance. Update drives this through Move, which writes the Rigidbody
 * velocity, and turns are LeanTween value tweens that call FlipTo. In smart mode, rays along the
 * axis look for objects tagged smart.target; a sighting raises the alert and shows the alert_sign
 * child, and the ghost then runs past its limits or turns toward a target behind it. Dizzy holds
 * the ghost still, makes its collider a trigger and drops the coin. waitToStart is both the start
 * delay and the dizzy countdown, and when it reaches zero while dizzy the ghost is destroyed.
 */
using UnityEngine;
using System.Collections;
// NPC_patrol
public class Ghost : CallaNixObject {
    /// <summary>
    /// Yaw angles in degrees that ChangeRotationDegree picks for facing toward or away from the
    /// positive end of the patrol axis.
    /// </summary>
    private const float X_AXIS_FORWARD_ROTATION_DEGREE = 180f;
    private const float X_AXIS_BACKWARDS_ROTATION_DEGREE = 360f;
    private const float Z_AXIS_FORWARD_ROTATION_DEGREE = 90f;
    private const float Z_AXIS_BACKWARDS_ROTATION_DEGREE = 270f;

    /// <summary>
    /// Base yaws for GetDizzyRotationDegree, which adds 180 when positiveDirection is false.
    /// </summary>
    private const float X_AXIS_DIZZY_ROTATION_DEGREE = 270f;
    private const float Z_AXIS_DIZZY_ROTATION_DEGREE = 180f;

    /// <summary>
    /// Detection settings for smart mode. Unity serializes the public fields, so inspector edits
    /// write _rayLength and _alert directly and skip the property rules below.
    /// </summary>
    [System.Serializable]
	public class Smart {
		public string target = "Player";
        public bool enabled;
        public float _rayLength = 5f;
        public bool _alert;
        public float alertTime = 3f;
        public float timeLeftForAlert;

        public float rayLength
        {
            get { return _rayLength; }
            set
            {
                // Clamps to a minimum of one unit, e.g. 0.4 becomes 1 and 5 stays 5.
                _rayLength = (value < 1f) ? 1f : value;
            }
        }

        public bool alert
        {
            get { return _alert; }
            set
            {
                _alert = value;
                // Raising the alert restarts the countdown at alertTime (3 seconds by default),
                // and clearing it zeroes the countdown. Update counts timeLeftForAlert down and
                // clears the alert once it runs out, so each new sighting keeps the alert alive
                // for another full alertTime.
                timeLeftForAlert = (_alert) ? alertTime : 0f;
            }
        }
	}

	public enum axisEnum {X,Z};

    // animator reference
    protected Animator animator;
    CapsuleCollider col;

    /// <summary>
    /// Optional coin that stays hidden until the ghost turns dizzy; it is set to null once dropped.
    /// </summary>
    public GameObject coin;
    public axisEnum _activeAxis;

    /// <summary>
    /// Product of the two direction signs, kept current by the forward and positiveDirection
    /// setters.
    /// </summary>
    private int direction;

    private bool useFPS;

	/// <summary>
	/// Velocity sign along the active axis: 1 moves toward the right limit, -1 toward the left.
	/// </summary>
	private float hSpeed;    
    /// <summary>
    /// Patrol anchor taken at Start; both limits and the dizzy offset are measured from it.
    /// </summary>
    private Vector3 initHPosition;
    /// <summary>
    /// Id of the running facing tween, used to cancel it before a new one starts.
    /// </summary>
    private int rotation_tween_id;

    public bool play = true;
    /// <summary>
    /// True while facing and moving toward the positive end of the axis.
    /// </summary>
    public bool _forward = true;    
    public bool _positiveDirection = true;
    public float speed = 2.5f;
    public float leftDistance = 2f;
    public float rightDistance = 2f;
    public float rotationSpeed = 0.5f;

    /// <summary>
    /// True while not moving. Move watches for the step from standing to moving and uses it to turn
    /// the ghost toward its travel direction.
    /// </summary>
    private bool _isStanding = true;
        
    /// <summary>
    /// Seconds left before the ghost may move; Dizzy reuses it as the dizzy countdown.
    /// </summary>
    public float _waitToStart = 0.5f;

	public Smart smart;
    private GameObject alert_sign;
    /// <summary>
    /// Set by the ray checks each frame while smart mode is on, and read by Move.
    /// </summary>
    private bool targetInFwRay;
    private bool targetInBackRay;
    /// <summary>
    /// Seconds the dizzy countdown starts from.
    /// </summary>
    public float DIZZY_TIME = 5f;

    // Hit NPC

    private bool isDizzy;
    public float dizzyDistance = 1f;
    private Vector3 dizzyStartPos;
    private int dizzy_tween_id;

    // Gizmo

    public float rayYPos = 0.25f;
    public float gizmosOffsetY = -0.2f;
    /// <summary>
    /// Stays true until Start runs, so gizmos follow the object while it is being placed in the
    /// editor.
    /// </summary>
    private bool inEditor = true;
  

    /// <summary>
    /// Assigning the axis also refreshes the Rigidbody constraints, so only the new axis can move.
    /// </summary>
    private axisEnum activeAxis
    {
        get { return _activeAxis; }
        set
        {
            _activeAxis = value;
            UpdateConstraints();
        }
    }

    private bool forward
    {
        get { return _forward; }
        set
        {
            // A turn tween starts only when the value actually changes, so assigning the same
            // value again leaves a running turn alone.
            if (_forward != value)
            {
                RotateTo(ChangeRotationDegree(value));
            }
            _forward = value;
            direction = GetDirection();
        }
    }

    private bool positiveDirection
    {
        get { return _positiveDirection; }
        set
        {
            _positiveDirection = value;
            direction = GetDirection();
        }
    }

    private bool isStanding
    {
        get { return _isStanding; }
        set 
        {
            _isStanding = value;
        }
    }

    private float waitToStart
    {
        get { return _waitToStart; }
        set 
        {
            // WaitTimeIsZero fires only on the step from a nonzero value to exactly zero. Update
            // supplies that exact zero by clamping the countdown once it goes negative. For
            // example, with 0.01 left and a 0.016 frame, the first write stores -0.006, and the
            // clamp then writes 0, which fires it.
            if (value == 0 && _waitToStart != 0)
            {
                WaitTimeIsZero();
            }
            _waitToStart = value;
        }
    }

    private void Awake()
    {
        // Fills the inherited commandsArray with names that match the public methods Play, Stop
        // and Dizzy below.
        commandsArray = new string[] { "Play", "Stop", "Dizzy" };

        // Searches direct children only for one named alert_sign, and hides it until an alert is
        // raised.
        foreach (Transform child in transform)
        {
            if (child.gameObject.name == "alert_sign")
            {
                alert_sign = child.gameObject;
                alert_sign.SetActive(false);
                break;
            }
        }

        // Applies the one-unit minimum again, because a value set in the inspector skips the
        // property.
        if (smart.rayLength < 1f)
        {
            smart.rayLength = 1f;
        }
    }

    // Use this for initialization
    void Start()
    {
        // Direction, constraints and the patrol anchor are all taken from the placed transform
        // before the first frame.
        direction = GetDirection();
        UpdateConstraints();
        initHPosition = GetInitHPosition();       
        inEditor = false;
        // Snaps straight to the facing yaw without a tween, so the ghost starts already turned.
        FlipTo(ChangeRotationDegree(forward));
        hSpeed = (forward) ? 1 : -1;

        // animator reference
        animator = GetComponent<Animator>();
        if (coin)
        {
            // Copies axis and side to the coin's components and anchors its circling 1.5 units
            // above the ghost, then hides the coin until it is dropped.
            coin.GetComponent<Coin>().activeAxis = (activeAxis == axisEnum.X) ? Coin.axisEnum.X : Coin.axisEnum.Z;
            coin.GetComponent<Coin>().positiveDirection = positiveDirection;
            CircularMovement cm = coin.GetComponent<CircularMovement>();
            if (cm)
            {
                cm.activeAxis = (activeAxis == axisEnum.X) ? CircularMovement.axisEnum.X : CircularMovement.axisEnum.Z;
                cm.UpdateInitPosition(transform.position + new Vector3(0, 1.5f, 0));
            }
            coin.SetActive(false);
        }
        col = GetComponent<CapsuleCollider>();
    }

    // Update is called once per frame
    void Update()
    {
        // Sensing and patrolling run only when playing, past the start delay and not dizzy.
        // Otherwise the countdown advances and the ghost counts as standing.
        if (play && waitToStart <= 0 && !isDizzy)
        {
            if (smart.enabled)
            {                
                FindTargetFw();
                if (smart.alert)
                {
                    // The back ray is cast only while already alerted, so a target behind can turn
                    // the ghost only after it has been seen in front.
                    FindTargetBack();
                }

                // While alert time is left it shrinks by the frame time; once it is used up, an
                // active alert is cleared.
                if (smart.timeLeftForAlert > 0)
                {
                    smart.timeLeftForAlert -= Time.deltaTime;
                }
                else if (smart.alert)
                {
                    SetAlert(false);
                }                
            }

            Move();
        }
        else
        {
            // Counts down whether the pause comes from the start delay, Stop or Dizzy. While
            // dizzy, reaching zero destroys the ghost through WaitTimeIsZero.
            if (waitToStart > 0)
            {
                waitToStart -= Time.deltaTime;
                waitToStart = (waitToStart < 0) ? 0 : waitToStart;
            }
            isStanding = true;
        }

        if (isDizzy)
        {
            // Holds the body still every frame while dizzy.
            GetComponent<Rigidbody>().velocity = Vector3.zero;
        }

        if (coin)
        {
            // Keeps the undropped coin's circling center 1.5 units above the ghost as it moves.
            CircularMovement cm = coin.GetComponent<CircularMovement>();
            if (cm)
            {
                cm.UpdateInitPosition(transform.position + new Vector3(0, 1.5f, 0));
            }
        }

        if (animator)
        {
            animator.SetBool("Dizzy", isDizzy);
        }
    }

    // Move function 
    void Move()
    {
        bool left, right;

        // Only the coordinates on the active axis are compared. Example on X with anchor x = 10
        // and both distances 2: the ghost turns back at x >= 12 when moving forward and at x <= 8
        // when moving backward.
        float axisPosition = (activeAxis == axisEnum.X) ? transform.position.x : transform.position.z;
        float axisHPosition = (activeAxis == axisEnum.X) ? initHPosition.x : initHPosition.z;

        right = (axisPosition >= (axisHPosition + rightDistance) && forward);
        // When a target is seen ahead, right stays true: the ghost does not turn at the limit, and
        // the velocity below is not written this frame.
        if (right && !targetInFwRay)
        {
            right = false;
            forward = false;
            hSpeed = -1;
        }

        left = (axisPosition <= (axisHPosition - leftDistance) && !forward);
        if (left && !targetInFwRay)
        {
            left = false;
            forward = true;
            hSpeed = 1;
        }

        // A target behind flips both the facing and the travel sign, turning the ghost toward it.
        if (targetInBackRay)
        {
            forward = !forward;
            hSpeed = BoolToDirection(forward);
        }

        if (!left && !right)
        {
            if (activeAxis == axisEnum.X)
            {
                // Speed is written along the active axis only. The vertical velocity is kept so
                // gravity still acts, and the other horizontal axis is zeroed.
                GetComponent<Rigidbody>().velocity = new Vector3(speed * hSpeed, GetComponent<Rigidbody>().velocity.y, 0);
            }
            else
            {
                GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, speed * hSpeed);
            }
            // Turns to face the travel direction on the first moving frame after standing.
            if (isStanding)
            {
                RotateTo(ChangeRotationDegree(forward));
            }            
            isStanding = false;
        }
        else
        {
            isStanding = true;
        }  
    }

    /// <summary>
    /// Tweens the yaw from its current value to degree over rotationSpeed seconds with ease-out,
    /// and LeanTween calls FlipTo by name with each value. The previous turn is cancelled first,
    /// unless its id equals the dizzy tween id.
    /// </summary>
    void RotateTo(float degree)
    {        
        Hashtable args = new Hashtable();
        args.Add("ease", LeanTweenType.easeOutQuad);
        if (!isDizzy)
            args.Add("onComplete", "RotationComplete");
        if (rotation_tween_id != dizzy_tween_id)
            LeanTween.cancel(gameObject, rotation_tween_id);   
        rotation_tween_id = LeanTween.value(gameObject, "FlipTo", transform.eulerAngles.y, degree, rotationSpeed, args);
    }

    void RotationComplete()
    {
    }

    // Flip function
    void FlipTo(float degree)
    {
        // Replaces the whole rotation, so pitch and roll are reset to zero.
        transform.eulerAngles = new Vector3(0, degree, 0);
    }

    // change rotation degree 
    float ChangeRotationDegree(bool fw)
    {
        // On X the yaw is 180 when forward and 360 when not; on Z it is 90 and 270.
        if (activeAxis == axisEnum.X)
        {
            return fw ? X_AXIS_FORWARD_ROTATION_DEGREE : X_AXIS_BACKWARDS_ROTATION_DEGREE;
        }
        else
        {
            return fw ? Z_AXIS_FORWARD_ROTATION_DEGREE : Z_AXIS_BACKWARDS_ROTATION_DEGREE;
        }
    }

    /// <summary>
    /// With to true, records the current position snapped back onto the patrol line and tweens
    /// sideways by dizzyDistance. With to false, it tweens back to the recorded spot at the current
    /// height and clears isDizzy at once. Example on X with anchor z = 0 and dizzyDistance 1: the
    /// target z is 1, or -1 when positiveDirection is false. On the Z axis the offset is subtracted
    /// from x instead.
    /// </summary>
    void MoveToDizzyPos(bool to)
    {
        Vector3 pos = transform.position;
        if (activeAxis == axisEnum.X)
        {
            pos.z = initHPosition.z;
        }
        else
        {
            pos.x = initHPosition.x;
        }

        if (to)
        {
            dizzyStartPos = pos;
        }
        else
        {
            pos = new Vector3(dizzyStartPos.x, transform.position.y, dizzyStartPos.z);
        }

        if (activeAxis == axisEnum.X)
        {
            if (to)
            {
                pos = new Vector3(transform.position.x, transform.position.y, initHPosition.z + dizzyDistance * BoolToDirection(positiveDirection));
            }
        }
        else
        {
            if (to)
            {
                pos = new Vector3(initHPosition.x - dizzyDistance * BoolToDirection(positiveDirection), transform.position.y, transform.position.z);
            }
        }

        Hashtable args = new Hashtable();
        if (to)
            args.Add("ease", LeanTweenType.easeOutQuad);
        if (!to)
            isDizzy = false;
        if (rotation_tween_id != dizzy_tween_id)
            LeanTween.cancel(gameObject, dizzy_tween_id);
        dizzy_tween_id = LeanTween.move(gameObject, pos, rotationSpeed, args);
    }

    void OnCompleteDizzyFrom()
    {
        isDizzy = false;
    }

    void WaitTimeIsZero()
    {
        if (isDizzy)
        {
            // A ghost whose dizzy countdown ends is removed from the scene instead of resuming its
            // patrol.
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// Casts from rayYPos above the pivot, along the active axis in the facing direction, up to
    /// smart.rayLength. Only the nearest collider counts, so anything in between hides the target.
    /// </summary>
    void FindTargetFw()
    {
        Vector3 rayPos = transform.position + Vector3.up * rayYPos;
        Vector3 rayDir = (activeAxis == axisEnum.X) ? Vector3.right : Vector3.forward;

        {
            RaycastHit hit;
            if (Physics.Raycast(rayPos, rayDir * BoolToDirection(forward), out hit, smart.rayLength))
            {
				string tag = hit.collider.gameObject.tag;
                if (tag == smart.target)
                {
                    SetAlert(true);
                    targetInFwRay = true;
                }
                else
                {
                    targetInFwRay = false;
                }
                Debug.DrawLine(rayPos, hit.point, Color.green);
            }
            else
            {
                targetInFwRay = false;
            }
        }
    }

    /// <summary>
    /// Same check as FindTargetFw but cast opposite the facing direction, drawn in yellow.
    /// </summary>
    void FindTargetBack()
    {
        Vector3 rayPos = transform.position + Vector3.up * rayYPos;
        Vector3 rayDir = (activeAxis == axisEnum.X) ? Vector3.right : Vector3.forward;

        {
            RaycastHit hit;
            if (Physics.Raycast(rayPos, -rayDir * BoolToDirection(forward), out hit, smart.rayLength))
            {
                string tag = hit.collider.gameObject.tag;
                if (tag == smart.target)
                {
                    SetAlert(true);
                    targetInBackRay = true;
                }
                else
                {
                    targetInBackRay = false;
                }
                Debug.DrawLine(rayPos, hit.point, Color.yellow);
            }
            else
            {
                targetInBackRay = false;
            }         
        }
    }

    /// <summary>
    /// Does nothing unless smart mode is on. The sign is shown or hidden only when the state
    /// changes, but the alert is always reassigned, so each repeated sighting restarts its timer.
    /// </summary>
    void SetAlert(bool val)
    {
        if (smart.enabled)
        {
            if (smart.alert != val && alert_sign)
            {
                alert_sign.SetActive(val);
            }
            smart.alert = val;
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == smart.target && !isDizzy)
        {
            // Contact with the target while not dizzy records the hit in analytics and tells the
            // target's CustomCharacterController it was hit from the ghost's position.
            Main.m_Instance.Get<Analitics>().SaveEnemyhitTime();
            Main.m_Instance.Get<Analitics>().AddEnemieHitCount();
            collision.gameObject.GetComponent<CustomCharacterController>().GetHit(transform.position);

            SetAlert(true);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == smart.target && !isDizzy)
        {
            // Trigger contact sends the "Hit" command to the target's CallaNixObject, with the
            // ghost as the argument.
            other.gameObject.GetComponent<CallaNixObject>().ExecuteCommand("Hit",gameObject);

            SetAlert(true);
        }
    }

    public void Play()
    {
        this.play = true;
    }

    public void Stop()
    {
        this.play = false;
    }

    public void Dizzy()
    {
        // Ignored while already dizzy, so repeated hits do not restart the countdown.
        if (!isDizzy)
        {
            isDizzy = true;
            // Goes through the setter, so the ghost is destroyed when this countdown reaches zero
            // in Update.
            waitToStart = DIZZY_TIME;
            SetAlert(false);
            // Makes the collider a trigger, so bodies pass through the dizzy ghost instead of
            // bouncing off it.
            GetComponent<Collider>().isTrigger = true;

            if (coin)
            {
                // The drop point is captured now, 0.7 seconds before the coin appears.
                coinDropPosition = transform.position + new Vector3(0, 1.5f, 0);
                Invoke("DropCoin", 0.7f);
            }
        }
    }

    Vector3 coinDropPosition;

    /// <summary>
    /// Starts the coin circling at the stored drop point and moves it under the ghost's parent, so
    /// destroying the ghost does not take the coin with it. Clearing coin stops Update from moving
    /// its anchor and blocks a second drop.
    /// </summary>
    void DropCoin()
    {
        CircularMovement cm = coin.GetComponent<CircularMovement>();
        if (cm)
        {
            cm.UpdateInitPosition(coinDropPosition);
            cm.play = true;
        }
        coin.transform.parent = transform.parent;
        coin.SetActive(true);
        coin = null;
    }

    /// <summary>
    /// Freezes the cross axis and frees the active one; other constraint flags stay as they were.
    /// </summary>
    void UpdateConstraints()
    {
        if (activeAxis == axisEnum.X)
        {
            GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionZ;
            GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionX;
        }
        else
        {
            GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionX;
            GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionZ;
        }
    }

    Vector3 GetInitHPosition()
    {
        return transform.position;
    }

    private int GetDirection()
    {
        // Example: forward false and positiveDirection true give -1 * 1 = -1.
        return BoolToDirection(forward) * BoolToDirection(positiveDirection);
    }

    int BoolToDirection(bool param)
    {
        return (param) ? 1 : -1;
    }

    float GetDizzyRotationDegree()
    {
        // Example: on X with positiveDirection false, the result is 270 + 180 = 450.
        float degree = (activeAxis == axisEnum.X) ? X_AXIS_DIZZY_ROTATION_DEGREE : Z_AXIS_DIZZY_ROTATION_DEGREE;
        return positiveDirection ? degree : degree + 180f;
    }

    // function to help design an enemy path    

    private void OnDrawGizmos()
    {
        float y_offset = gizmosOffsetY;
        float stickSize = 0.5f;
        // Before Start the anchor follows the transform, so the drawn range moves with the object;
        // after Start it stays at the start position.
        if (inEditor)
        {
            initHPosition = GetInitHPosition();
        }

        Vector3 leftPos;
        Vector3 rightPos;

        Gizmos.color = Color.red;

        if (activeAxis == axisEnum.X)
        {
            leftPos = new Vector3(initHPosition.x - leftDistance, transform.position.y + y_offset, transform.position.z);
            rightPos = new Vector3(initHPosition.x + rightDistance, transform.position.y + y_offset, transform.position.z);
        }
        else
        {
            leftPos = new Vector3(transform.position.x, transform.position.y + y_offset, initHPosition.z - leftDistance);
            rightPos = new Vector3(transform.position.x, transform.position.y + y_offset, initHPosition.z + rightDistance);
        }

        // Draws the patrol range as a red line, gizmosOffsetY below the pivot, with a vertical
        // tick half a unit tall at each end.
        Gizmos.DrawLine(leftPos, rightPos);
        Gizmos.DrawLine(leftPos + new Vector3(0, stickSize * 0.5f, 0), leftPos - new Vector3(0, stickSize * 0.5f, 0));
        Gizmos.DrawLine(rightPos + new Vector3(0, stickSize * 0.5f, 0), rightPos - new Vector3(0, stickSize * 0.5f, 0));
    }
}
