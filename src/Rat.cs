/*
 * Runs a patrolling enemy along one world axis, between limits measured from its Start position,
 * and reverses at each limit with a tweened yaw turn. Update counts down a wait timer or, when
 * playing and not dizzy, casts optional sensing rays for a tagged target and then sets the
 * Rigidbody velocity through Move. A sighting raises a timed alert that holds the rat at a limit
 * and lets a rear ray turn it around. Dizzy steps the rat aside, drops a carried coin and reloads
 * the wait timer, whose expiry moves it back. The transform is cached in tForm, and the script
 * disables itself while off screen.
 */
using System.Collections;
using UnityEngine;

public class Rat : CallaNixObject
{
    /// <summary>
    /// Actual yaw values, which FlipTo applies with no extra offset; an X-axis rat faces 180 going
    /// forward and 360 going back.
    /// </summary>
    private const float X_AXIS_FORWARD_ROTATION_DEGREE = 180f;
    private const float X_AXIS_BACKWARDS_ROTATION_DEGREE = 360f;
    private const float Z_AXIS_FORWARD_ROTATION_DEGREE = 90f;
    private const float Z_AXIS_BACKWARDS_ROTATION_DEGREE = 270f;
    private const float X_AXIS_DIZZY_ROTATION_DEGREE = 270f;
    private const float Z_AXIS_DIZZY_ROTATION_DEGREE = 180f;

    protected Animator animator;

    private CapsuleCollider col;

    public GameObject apelsinas, coin;

    public enum axisEnum { X, Z };
    /// <summary>
    /// Serialized backing field; Inspector edits bypass the setter, so Start applies the
    /// constraints itself.
    /// </summary>
    public axisEnum _activeAxis;
    private axisEnum activeAxis
    {
        get { return _activeAxis; }
        set
        {
            _activeAxis = value;
            UpdateConstraints();
        }
    }

    public bool play = true;
    /// <summary>
    /// True means travelling toward the positive end of the patrol axis, with hSpeed 1; the rat
    /// turns back once it is past the anchor plus rightDistance.
    /// </summary>
    public bool _forward = true;
    public bool _positiveDirection = true;
    public float speed = 2.5f;
    public float leftDistance = 2f;
    public float rightDistance = 2f;
    public float rotationSpeed = 0.5f;
    private int direction;
    private bool useFPS;
    /// <summary>
    /// Velocity sign along the patrol axis, kept equal to BoolToDirection(forward).
    /// </summary>
    private float hSpeed;
    /// <summary>
    /// Anchor captured in Start; the patrol limits and the dizzy sidestep are measured from it.
    /// </summary>
    private Vector3 initHPosition;

    private int rotation_tween_id;

    private bool forward
    {
        get { return _forward; }
        set 
        {
            // Turns only on an actual change, so repeated assignments of the same value do not
            // restart the tween.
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

    private bool _isStanding = true;
    private bool isStanding
    {
        get { return _isStanding; }
        set 
        {
            _isStanding = value;
        }
    }

    // wait time before start moving
    public float _waitToStart = 0.5f;
    private float waitToStart
    {
        get { return _waitToStart; }
        set
        {
            // Triggers WaitTimeIsZero once per countdown: Update writes a negative remainder such
            // as -0.006, which is ignored, then clamps to 0. The clamp triggers it because the
            // stored value is still nonzero.
            if (value == 0.0f && _waitToStart != 0.0f)
            {
                WaitTimeIsZero();
            }
            _waitToStart = value;
        }
    }

    // dizzy time
    public float DIZZY_TIME = 5f;

    // Smart
    [System.Serializable]
    public class Smart
    {
        /// <summary>
        /// While false, no rays are cast and SetAlert changes nothing.
        /// </summary>
        public bool enabled;
        public string target = "Player";
        public float _rayLength = 5.0f;
        public float rayLength
        {
            get
            {
                return _rayLength;
            }
            set
            {
                // Minimum length 1; the serialized _rayLength can skip this, so Awake checks it
                // again.
                _rayLength = (value < 1.0f)? 1.0f : value;
            }
        }
        public bool _alert;
        public bool alert
        {
            get
            {
                return _alert;
            }
            set
            {
                _alert = value;
                // Each raise refills the timer from alertTime, for example 3 seconds, and clearing
                // zeroes it.
                timeLeftForAlert = (_alert)? alertTime : 0.0f;
            }
        }
        public float timeLeftForAlert;
        public float alertTime = 3.0f;
    }
    public Smart smart;

    private GameObject alert_sign;

    /// <summary>
    /// While true, Move does not reverse at a patrol limit.
    /// </summary>
    private bool targetInFwRay;
    /// <summary>
    /// Only updated while alerted; while true, Move flips forward every frame.
    /// </summary>
    private bool targetInBackRay;

    // dizzy
    public bool isDizzy;
    // dizzy distance
    public float dizzyDistance = 1.0f;
    /// <summary>
    /// Return point after dizziness, with the coordinate across the patrol axis reset to the
    /// anchor's.
    /// </summary>
    private Vector3 dizzyStartPos;
    private int dizzy_tween_id;

    public float rayYPos = 0.25f;

    /// <summary>
    /// Cached transform. OnDrawGizmos sets it itself because Awake does not run in edit mode.
    /// </summary>
    private Transform tForm;

    private void Awake()
    {
        // Fills the inherited command list; the names match the public Play, Stop and Dizzy
        // methods.
        commandsArray = new string[]{ "Play", "Stop", "Dizzy" };
        // Scans direct children only and hides the first one named alert_sign until an alert is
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

        // Re-applies the minimum of 1 in case the serialized _rayLength was set below it.
        if (smart.rayLength < 1.0f)
        {
            smart.rayLength = 1.0f;
        }

        // transform caching
        tForm = transform;
    }

    void ChangeCollider()
    {
        // Looks the collider up locally because the col field is assigned only later in Start.
        // Direction 1 stands the capsule along local Y, with height 1.33, radius 0.46 and centre
        // (-0.15, 0.44, 0).
        CapsuleCollider col = GetComponent<CapsuleCollider>();
        col.direction = 1;
        col.height = 1.33f;
        col.center = new Vector3(-0.15f, 0.44f, 0);
        col.radius = 0.46f;
    }

    // Start
    void Start()
    {
        ChangeCollider();
        direction = GetDirection();
        UpdateConstraints();

        // Taken after Awake has cached tForm; clearing inEditor next stops OnDrawGizmos from
        // resetting the anchor.
        initHPosition = GetInitHPosition();

        inEditor = false;

        // Sets the starting facing at once, without a tween.
        FlipTo(ChangeRotationDegree(forward));

        hSpeed = forward ? 1 : -1;
        animator = GetComponent<Animator>();
        if (coin)
        {
            // A carried coin takes the rat's axis and direction and circles 1.5 units above it,
            // hidden until DropCoin shows it.
            coin.GetComponent<Coin>().activeAxis = (activeAxis == axisEnum.X)? Coin.axisEnum.X : Coin.axisEnum.Z;
            coin.GetComponent<Coin>().positiveDirection = positiveDirection;

            CircularMovement circMov = coin.GetComponent<CircularMovement>();
            if (circMov)
            {
                circMov.activeAxis = (activeAxis == axisEnum.X) ? CircularMovement.axisEnum.X : CircularMovement.axisEnum.Z;
                circMov.UpdateInitPosition(transform.position + new Vector3(0, 1.5f, 0));
            }
            coin.SetActive(false);
        }

        col = GetComponent<CapsuleCollider>();

        if (apelsinas)
        {
            apelsinas.SetActive(false);
        }
    }

    // Update
    private void Update()
    {
        // Patrol needs play, an expired wait timer and no dizziness; otherwise the timer counts
        // down and the rat counts as standing.
        if (
            this.play
            && waitToStart <= 0.0f
            && !isDizzy
        )
        {
            if (smart.enabled) 
            {
                FindTargetFw();
                if (smart.alert)
                {
                    // The rear ray is cast only while alerted.
                    FindTargetBack();
                }
                else
                {
                    targetInBackRay = false;
                }
                // Sightings keep refilling the timer, so the alert clears alertTime seconds after
                // the last one.
                if (smart.timeLeftForAlert > 0.0f)
                {
                    smart.timeLeftForAlert -= Time.deltaTime;
                }
                else if(smart.alert)
                {
                    SetAlert(false);
                }
            }
            Move();
        }
        else
        {
            if (waitToStart > 0.0f)
            {
                waitToStart -= Time.deltaTime;
                waitToStart = (waitToStart < 0.0f) ? 0.0f : waitToStart;
            }
            isStanding = true;
        }

        // Keeps a still-carried coin centred 1.5 units above the rat; coin is null after DropCoin.
        if (coin)
        {
            CircularMovement circMov = coin.GetComponent<CircularMovement>();
            if (circMov)
            {
                circMov.UpdateInitPosition(transform.position + new Vector3(0, 1.5f, 0));
            }
        }

        // paskutinis parametras yra ar jis dizzy
        if (animator)
        {
            animator.SetBool("Dizzy", isDizzy);
        }
    }

    void OnBecameVisible()
    {
        // Update runs only while a renderer on this object is visible to some camera. Off screen,
        // no limits, sensing or timers are processed.
        enabled = true;
    }

    void OnBecameInvisible()
    {
        enabled = false;
    }

    // move
    private void Move()
    {
        bool do_forward, do_backwards;
        // Example with anchor z 0, leftDistance 1 and rightDistance 3 on the Z axis: the rat walks
        // forward to z 3, then back to z -1.
        float nowPos = (activeAxis == axisEnum.X) ? tForm.position.x : tForm.position.z;
        float initPos = (activeAxis == axisEnum.X) ? initHPosition.x : initHPosition.z;

        // ziurime, ar reikia judeti atgal
        do_backwards = nowPos >= (initPos + rightDistance) && forward;
        // With the target ahead, do_backwards stays true, so velocity is left unchanged this frame
        // and the rat counts as standing.
        if (do_backwards && !targetInFwRay)
        {
            do_backwards = false;
            forward = false;
            hSpeed = -1;
        }

        // ziurime, ar reikia judeti i prieki
        do_forward = nowPos <= (initPos - leftDistance) && !forward;
        if (do_forward && !targetInFwRay)
        {
            do_forward = false;
            forward = true;
            hSpeed = 1;
        }
        // jei targetas is backwards puses, tai apsukam
        if (targetInBackRay)
        {
            // Turning around points the forward ray at the target on the next frame.
            forward = !forward;
            hSpeed = BoolToDirection(forward);
        }

        // Velocity is speed times hSpeed on the patrol axis; vertical velocity is kept and the
        // other horizontal axis is zeroed.
        if (!do_forward && !do_backwards)
        {
            // axis X
            if (activeAxis == axisEnum.X)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(speed * hSpeed, GetComponent<Rigidbody>().velocity.y, 0);
            } // axis Z
            else
            {
                GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, speed * hSpeed);
            }
            // jeigu ispausta arba ka ir pasisuka, tai galima
            if (isStanding)
            {
                // After standing, the facing is re-tweened before walking resumes.
                RotateTo(ChangeRotationDegree(forward));
            }
            isStanding = false;
        }
        else
        {
            // jeigu ispausta arba ka ir pasisuka, tai galima
            isStanding = true;
        }
    }

    // rotate to
    private void RotateTo(float degree)
    {
        Hashtable hash = new Hashtable();
        hash.Add("ease", LeanTweenType.easeOutQuad);
        // While dizzy, no completion callback is attached; RotationComplete has an empty body in
        // this class.
        if (!isDizzy)
        {
            hash.Add("onComplete", "RotationComplete");
        }

        // Skips cancelling when the ids match, so a new turn cannot stop the dizzy move tween.
        if (rotation_tween_id != dizzy_tween_id)
        {
            LeanTween.cancel(gameObject, rotation_tween_id);
        }
        // Tweens the actual yaw from its current value straight to degree over rotationSpeed
        // seconds, and each step calls FlipTo.
        rotation_tween_id = LeanTween.value(gameObject, "FlipTo", tForm.eulerAngles.y, degree, rotationSpeed, hash);
    }

    private void RotationComplete()
    {
    }

    // rotate (call in RotateTo)
    private void FlipTo(float degree)
    {
        tForm.eulerAngles = new Vector3(0, degree, 0);
    }

    // change rotation degree
    private float ChangeRotationDegree(bool fw)
    {
        if (activeAxis == axisEnum.X)
        {
            return fw ? X_AXIS_FORWARD_ROTATION_DEGREE : X_AXIS_BACKWARDS_ROTATION_DEGREE;
        }
        return fw ? Z_AXIS_FORWARD_ROTATION_DEGREE : Z_AXIS_BACKWARDS_ROTATION_DEGREE;
    }

    // get init position
    Vector3 GetInitHPosition()
    {
        return tForm.position;
    }

    // get direction
    private int GetDirection()
    {
        // Example: forward true and positiveDirection false give 1 × -1 = -1.
        return BoolToDirection(forward) * BoolToDirection(positiveDirection);
    }

    // bool to direction
    private int BoolToDirection(bool param)
    {
        return (param) ? 1 : -1;
    }

    // move to dizzy position
    private void MoveToDizzyPos(bool to)
    {
        // if X
        Vector3 currentPos = tForm.position;
        // Snaps the coordinate across the patrol axis to the anchor's, so the return point is on
        // the patrol line.
        if (activeAxis == axisEnum.X)
        {
            currentPos.z = initHPosition.z;
        }
        else
        {
            currentPos.x = initHPosition.x;
        }

        if (to)
        {
            dizzyStartPos = currentPos;
        }
        else
        {
            // On leaving, only the stored horizontal coordinates are used; height is kept.
            currentPos = new Vector3(dizzyStartPos.x, tForm.position.y, dizzyStartPos.z);
        }

        if (activeAxis == axisEnum.X)
        {
            // if increase
            if (to)
            {
                // An X-axis rat steps aside in Z: anchor z 3 with dizzyDistance 1 gives z 4 when
                // positiveDirection is true and z 2 when it is false.
                currentPos = new Vector3(tForm.position.x, tForm.position.y, initHPosition.z + dizzyDistance * BoolToDirection(positiveDirection));
            }
        }
        else
        {
            // if increase
            if (to)
            {
                // A Z-axis rat steps aside in X with the opposite sign: anchor x 5 and
                // positiveDirection true gives x 4.
                currentPos = new Vector3(initHPosition.x - dizzyDistance * BoolToDirection(positiveDirection), tForm.position.y, tForm.position.z);
            }
        }

        Hashtable hash = new Hashtable();
        if (to)
        {
            // Only the sidestep is eased; the return uses the default ease.
            hash.Add("ease", LeanTweenType.easeOutQuad);
        }
        if (!to)
        {
            // Clearing isDizzy here lets patrol resume on the next frame while the return tween is
            // still running.
            isDizzy = false;
            // Raises the collider centre to 0.45; Dizzy set it to 0.44.
            col.center = new Vector3(col.center.x, 0.45f, col.center.z);
            if (apelsinas)
            {
                apelsinas.SetActive(false);
            }
        }

        if (rotation_tween_id != dizzy_tween_id)
        {
            LeanTween.cancel(gameObject, dizzy_tween_id);
        }

        dizzy_tween_id = LeanTween.move(gameObject, currentPos, rotationSpeed, hash);
    }

    private void OnCompleteDizzyFrom()
    {
        isDizzy = false;
    }

    // wait time is 0
    private void WaitTimeIsZero()
    {
        // The end of the initial 0.5-second delay does nothing, because the rat is not dizzy then.
        if (isDizzy)
        {
            MoveToDizzyPos(false);
            RotateTo(ChangeRotationDegree(forward));
        }
    }

    // Find target in forward
    private void FindTargetFw()
    {
        Vector3 rayOrigin = tForm.position + Vector3.up * rayYPos;
        Vector3 rayDirection = (activeAxis == axisEnum.X) ? Vector3.right : Vector3.forward;
        {
            RaycastHit hit;
            // The ray runs along the travel direction from rayYPos above the pivot, up to
            // rayLength. Only the first collider hit is checked, so a target hidden behind another
            // collider is missed.
            if (Physics.Raycast(rayOrigin, rayDirection * BoolToDirection(forward), out hit, smart.rayLength))
            {
                string tagName = hit.collider.gameObject.tag;
                if (tagName == smart.target)
                {
                    // Every sighting raises the alert again, which refills its timer.
                    SetAlert(true);
                    targetInFwRay = true;
                }
                else
                {
                    targetInFwRay = false;
                }
                
                Debug.DrawLine(rayOrigin, hit.point, Color.green);
            }
            else
            {
                targetInFwRay = false;
            }
        }
    }

    // Find target other side
    private void FindTargetBack()
    {
        Vector3 rayOrigin = tForm.position + Vector3.up * rayYPos;
        Vector3 rayDirection = (activeAxis == axisEnum.X) ? Vector3.right : Vector3.forward;
        {
            RaycastHit hit;
            // Mirrors the forward ray, pointing against the direction of travel.
            if (Physics.Raycast(rayOrigin, -rayDirection * BoolToDirection(forward), out hit, smart.rayLength))
            {
                string tagName = hit.collider.gameObject.tag;
                if (tagName == smart.target)
                {
                    SetAlert(true);
                    targetInBackRay = true;
                }
                else
                {
                    targetInBackRay = false;
                }

                Debug.DrawLine(rayOrigin, hit.point, Color.yellow);
            }
            else
            {
                targetInBackRay = false;
            }
        }
    }

    // Set alert
    void SetAlert(bool val)
    {
        if (smart.enabled)
        {
            // The sign is toggled only on a real change, but smart.alert is assigned regardless,
            // which restarts the alert timer.
            if (smart.alert != val && alert_sign)
            {
                alert_sign.SetActive(val);
            }
            smart.alert = val;
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        // Dizzy rats cause no hit. Otherwise the hit is counted and the target's
        // CustomCharacterController receives this rat's position.
        if (collision.gameObject.tag == smart.target && !isDizzy)
        {
            Main.m_Instance.Get<Analitics>().SaveEnemyhitTime();
            Main.m_Instance.Get<Analitics>().AddEnemieHitCount();

            collision.gameObject.GetComponent<CustomCharacterController>().GetHit(transform.position);
            SetAlert(true);
        }
    }

    // offset for Gizmos
    public float gizmosOffsetY = -0.2f;
    /// <summary>
    /// True until Start; while true, OnDrawGizmos re-reads the anchor from the current position.
    /// </summary>
    private bool inEditor = true;
    void OnDrawGizmos()
    {
        Vector3 gizmoPosStart, gizmoPosEnd;
        float offsetY = gizmosOffsetY;
        float lineHeight = 0.5f;

        if (inEditor)
        {
            // Awake has not cached tForm in edit mode, so it is set here first.
            tForm = transform;
            initHPosition = GetInitHPosition();
        }

        Gizmos.color = Color.red;
        // if axis X
        if (activeAxis == axisEnum.X)
        {
            // Draws the patrol range gizmosOffsetY below the pivot, with 0.5-high end ticks;
            // anchor x 10 with both distances 2 draws from 8 to 12.
            gizmoPosStart = new Vector3(initHPosition.x - leftDistance, tForm.position.y + offsetY, tForm.position.z);
            gizmoPosEnd = new Vector3(initHPosition.x + rightDistance, tForm.position.y + offsetY, tForm.position.z);
        }
        else 
        {
            gizmoPosStart = new Vector3(tForm.position.x, tForm.position.y + offsetY, initHPosition.z - leftDistance);
            gizmoPosEnd = new Vector3(tForm.position.x, tForm.position.y + offsetY, initHPosition.z + rightDistance);
        }
        Gizmos.DrawLine(gizmoPosStart, gizmoPosEnd);
        Gizmos.DrawLine(gizmoPosStart + new Vector3(0, lineHeight * 0.5f, 0), gizmoPosStart - new Vector3(0, lineHeight * 0.5f, 0));
        Gizmos.DrawLine(gizmoPosEnd + new Vector3(0, lineHeight * 0.5f, 0), gizmoPosEnd - new Vector3(0, lineHeight * 0.5f, 0));
    }

    // update constraints
    void UpdateConstraints()
    {
        // X
        if (activeAxis == axisEnum.X)
        {
            // Frees only the patrol axis and locks the other horizontal axis; other constraint
            // flags are left as they are.
            GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionX;
            GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionZ;
        }
        else // Z
        {
            GetComponent<Rigidbody>().constraints |= RigidbodyConstraints.FreezePositionX;
            GetComponent<Rigidbody>().constraints &= ~RigidbodyConstraints.FreezePositionZ;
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
        // Ignored while already dizzy.
        if (!isDizzy)
        {
            // Setting isDizzy before RotateTo leaves the dizzy turn without a completion callback.
            isDizzy = true;
            // Reuses the start timer, so WaitTimeIsZero ends the dizzy state after DIZZY_TIME
            // seconds.
            waitToStart = DIZZY_TIME;
            SetAlert(false);
            RotateTo(GetDizzyRotationDegree());
            MoveToDizzyPos(true);
            col.center = new Vector3(col.center.x, 0.44f, col.center.z);
            if (apelsinas) 
            {
                apelsinas.SetActive(true);
            }
            if (coin)
            {
                DropCoin();
            }
        }
    }

    void DropCoin()
    {
        // Reparents the coin to the rat's parent so it no longer follows the rat, shows it and
        // starts its circle 1.5 units above. Clearing coin makes the drop happen once.
        CircularMovement circMov = coin.GetComponent<CircularMovement>();
        if (circMov)
        {
            circMov.UpdateInitPosition(transform.position + new Vector3(0, 1.5f, 0));
            circMov.play = true;
        }
        coin.transform.parent = transform.parent;
        coin.SetActive(true);
        coin = null;
    }

    float GetDizzyRotationDegree()
    {
        // Gives 270 for the X axis and 180 for Z, plus 180 for the negative direction; X negative
        // gives 450, the same facing as 90.
        float degree = (activeAxis == axisEnum.X) ? X_AXIS_DIZZY_ROTATION_DEGREE : Z_AXIS_DIZZY_ROTATION_DEGREE;
        return (positiveDirection)? degree : (degree + 180);
    }
}
