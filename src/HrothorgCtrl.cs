/*
 * Drives a boss that walks along one world axis (X or Z) toward a target and turns around, ending
 * in a shrink-and-swap sequence once the player touches it. Update starts facing flips as iTween
 * yaw tweens, runs countdowns and the looping sound, and latches jump input. FixedUpdate turns the
 * active flag and target distance into a speed and writes the Rigidbody velocity along the current
 * axis. It also pins the other coordinate to deltaX or deltaZ, sets the yaw and raycasts ahead and
 * behind. fw, positiveDirection, moveAxis, deltaAngle and flip_fw are shared by all these paths,
 * and flip_fw is the request that Update consumes to turn the character.
 */
using System.Collections;
using UnityEngine;

[RequireComponent(typeof (Rigidbody))]
[RequireComponent(typeof (CapsuleCollider))]
public class HrothorgCtrl : CallaNixObject {
    const int IS_HIT_FRAMES_COUNT = 3;

    [System.NonSerialized]
    private CapsuleCollider col;

    /// <summary>
    /// Movement value along the axis; FixedUpdate overwrites it from the chase logic, with its sign
    /// following fw.
    /// </summary>
    private float h;
    private float v;

    public float DirectionDampTime = 0.15f;
    public float AnimSpeed = 1.2f;
    public float MoveSpeed = 1.5f;

    public Transform target;
    public GameObject chicken;
    public GameObject finishTrigger;

    /// <summary>
    /// When checkBuffer is set, this decays toward zero by 3 × fixedDeltaTime per step and is
    /// copied into h, e.g. 0.1 at a step of 0.02 becomes 0.04, then 0.
    /// </summary>
    public float h_buffer = 0f;
    public bool checkBuffer = false;

    public bool useCurves = false;

    /// <summary>
    /// Turn-around request, set by "trigger" colliders, a player seen behind, a second jump or an
    /// axis change; Update's facing branches clear it.
    /// </summary>
    private bool flip_fw = false;

    [HideInInspector]
    public float deltaX = 0;
    [HideInInspector]
    public float deltaZ = 0;

    /// <summary>
    /// Current yaw in degrees, written by the tween callback while rotating and by FixedUpdate
    /// otherwise.
    /// </summary>
    public float yRot = 0;
    /// <summary>
    /// Set and cleared by the iTween start and complete callbacks; while true, FixedUpdate stops
    /// snapping the yaw and no new flip tween is started.
    /// </summary>
    [HideInInspector]
    public bool isRotating = false;
    [HideInInspector]
    public float fromAngle = 0;
    [HideInInspector]
    public float toAngle = 0;
    /// <summary>
    /// Yaw offset for the current axis: 180 on X, 90 on Z, and tweened between them by RotateTo
    /// during an axis change.
    /// </summary>
    public float deltaAngle = 0;

    /// <summary>
    /// World sign along the axis, the product of the facing and positiveDirection signs; it aims
    /// the raycasts.
    /// </summary>
    int direction = 0;
    /// <summary>
    /// 0 when moving in the positive direction, otherwise 180; it is added to every target yaw.
    /// </summary>
    float directionAngle = 0;

    public bool disabledControls;
    public float timeToEnableControls;

    [HideInInspector]
    public float defaultSpeed;

    public int count = 1;
    RaycastHit hit;
    RaycastHit hit_fw;
    public bool inAir = false;
    float tim;
    bool enableTimer;
    Vector3 origin;
    public float distanceFromGround = 0f;
    public float distanceFromGroundFw = 0f;
    float hitAngle;
    [HideInInspector]
    public float thrustTime = 0f;
    public bool secondJump;


    float flipSpeed = 0.3f;                // How quickly the character should flip from idle to run.
    float distanceFw = 1f;
    float distanceBk = 1f;

    public float rotSpeed = 90f;
    float colRadius;
    bool isAfterEdgeAnimation;
    bool isOnGround;
    public float JumpHeight = 70f;
    public float velocityY;
    public float minVelocityY = -10f;
    int jumpFrames;
    bool jumpPressed;
    public bool fw = true;          // Check if we are facing towards right 0-90-180-270
    public string moveAxis = "Z";        // Check which axis we should be moving on (X or Z)
    public bool positiveDirection = true; // Check if we are facing towards positive direction in 2 axes
    public float speed = 5f;

	/// <summary>
	/// Tag and layer of whatever the last forward and back rays hit; an empty tag and -1 mean
	/// nothing was hit.
	/// </summary>
	public string fwRayObjTag = string.Empty;
    public string backRayObjTag = string.Empty;
    public int fwRayObjLayer = -1;
    public int backRayObjLayer = -1;

    /// <summary>
    /// Layer mask for both raycasts, built once in Awake.
    /// </summary>
    int finalMask;

    int is_hit_current_frame = 0;
    bool pushBackwards = false;

    public bool isHit = false;
    bool active = false;

    /// <summary>
    /// Target closer than this gives h a magnitude of 0.9; farther gives fasterMultiplier.
    /// </summary>
    public float minDistToMoveFaster = 8f;

    public float fasterMultiplier = 2.1f;

    public GameObject swapSound;
    public bool playMainSnd = false;

    public float mainSndRepeatDelay = 10f;
    float mainSndRepeatTimer;

    /// <summary>
    /// Id of the LeanTween that animates deltaAngle, kept so a new axis change can cancel the
    /// running one.
    /// </summary>
    int axis_rot_id;

    void Awake() {
        // Names of the commands this object accepts; each matches a public method of the same name
        // below.
        commandsArray = new string[] { "Hit", "Activate", "Deactivate", "Enable", "Disable" };

        if (gameObject.tag != "Boss")
            gameObject.tag = "Boss";

        // Computes direction before the first FixedUpdate.
        SetDirection();
        
        SetFinalMask();

        // Starting at the full delay makes the sound play on the first frame that playMainSnd is
        // true.
        mainSndRepeatTimer = mainSndRepeatDelay;
    }

    void Start() {
        // Chases the registered player when there is one; otherwise target keeps its Inspector
        // value.
        if (Registry.player)
            target = Registry.player.transform;

        col = GetComponent<CapsuleCollider>();
        colRadius = col.radius;
        // The starting position is the line the boss stays on; CorrectPosInHAxis pins the
        // coordinate that is not being moved along to these values.
        deltaX = transform.position.x;
        deltaZ = transform.position.z;

        defaultSpeed = speed;

        deltaAngle = moveAxis == "X" ? 180f : 90f;
    }

    void Update () {
        //FROM LEFT TO RIGHT
        if ((h > 0 && fw == false && thrustTime <= 0) ||
            (flip_fw && fw == false)) {
            fw = true;

            if (!isRotating) {
                fromAngle = yRot;

                // With positiveDirection false on X, toAngle is 0+180+180 = 360 while yRot was
                // wrapped to 180, so 360 is added and the tween runs 540 to 360, not through a
                // full turn.
                if (!positiveDirection && fw) {
                    fromAngle += 360f;
                }

                toAngle = 0 + deltaAngle + directionAngle;
                // iTween calls startToValue, updateToValue and completeToValue by name, so those
                // method names must not change.
                iTween.ValueTo(gameObject, iTween.Hash("from", fromAngle, "to", toAngle, "time", flipSpeed,
                    "onstart", "startToValue", "oncomplete", "completeToValue", "onupdate", "updateToValue"));
            }

            flip_fw = false;
        }
        //FROM RIGHT TO LEFT
        else if ((h < 0 && fw == true && thrustTime <= 0) ||
            (flip_fw && fw == true)) {
            fw = false;

            if (!isRotating) {
                fromAngle = yRot;

                if (!positiveDirection && fw) {
                    fromAngle += 360f;
                }

                toAngle = 180 + deltaAngle + directionAngle;
                iTween.ValueTo(gameObject, iTween.Hash("from", fromAngle, "to", toAngle, "time", flipSpeed,
                    "onstart", "startToValue", "oncomplete", "completeToValue", "onupdate", "updateToValue"));
            }

            flip_fw = false;
        }

        // Counts down and stops at zero; disabledControls is not touched here.
        if (timeToEnableControls > 0)
            timeToEnableControls -= Time.deltaTime;
        else
            timeToEnableControls = 0;


        if (playMainSnd) {
            mainSndRepeatTimer += Time.deltaTime;

            // Plays the AudioSource every mainSndRepeatDelay seconds while playMainSnd holds.
            if (GetComponent<AudioSource>() && mainSndRepeatTimer >= mainSndRepeatDelay) {
                GetComponent<AudioSource>().Play();

                mainSndRepeatTimer = 0f;
            }
        }

        // GetButtonDown is only true for one rendered frame, which may fall between physics steps,
        // so the press is latched here and consumed in FixedUpdate.
        if (Input.GetButtonDown("Jump"))
            jumpPressed = true;
    }

    /// <summary>
    /// Physics step: derives h, sets the velocity, handles jump state, pins the position, sets the
    /// yaw, raycasts and clamps the fall speed, in that order.
    /// </summary>
    void FixedUpdate() {
        SetDirection();

        float forward = BoolToDirection(fw);
        float forwardDir = BoolToDirection(positiveDirection);
        float jump = 0;

        // Any live input cancels the decaying buffer.
        if (h != 0)
            h_buffer = 0;


        if (checkBuffer && h_buffer != 0) {
            if (Mathf.Abs(h_buffer) < Time.fixedDeltaTime * 3)
                h_buffer = 0;
            else
                h_buffer -= h_buffer > 0 ? Time.fixedDeltaTime * 3 : -Time.fixedDeltaTime * 3;
            h = h_buffer;
        }

        

        if (disabledControls)
            h = v = 0;

        directionAngle = positiveDirection ? 0 : 180;

        v = Mathf.Abs(h);

        if (jumpFrames > 0)
            jumpFrames--;


        float targetDist = 0f;
        if (target)
            targetDist = Vector3.Distance(transform.position, target.transform.position);

        // With a target 5 away (limit 8) and facing forward, h is 0.9 and with speed 5 the
        // velocity is 4.5; at 12 away it is 2.1 × 5 = 10.5. Once hit, h becomes -0.05, a slow
        // backward drift.
        if (active && targetDist != 0) {
            h = (targetDist < minDistToMoveFaster ? 0.9f : fasterMultiplier) * BoolToDirection(fw);
            if (isHit) {
                h = -0.05f;
            }   
        }
        else
            h = 0f;


        // Writes only the axis component plus the current vertical velocity and zeroes the cross
        // component. A positive thrustTime skips this write for one step and is then cleared.
        if (thrustTime <= 0) {
            if (moveAxis == "X")
                GetComponent<Rigidbody>().velocity = new Vector3(h * speed * forwardDir, GetComponent<Rigidbody>().velocity.y, 0);
            else
                GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, h * speed * forwardDir);
        }
        else if (thrustTime > 0) {
            thrustTime = 0;
        }


        // Jumping code
        if (jumpPressed) {
            jump = 9.8f;
            count = 2;
        }

        // The first press marks the boss airborne; a press while airborne with secondJump set asks
        // for a turn and sets thrustTime, which blocks input-driven flips and the next velocity
        // write.
        if (jumpPressed && !inAir) {
            Debug.Log("Jump! > " + count);
            inAir = true;
            enableTimer = true;
        }
        else if (jumpPressed && inAir && secondJump) {
            count = 1;
            flip_fw = true;
            thrustTime = 0.9f;
        }
        jumpPressed = false;

        if (count == 1) {
            jump = 9.8f;
        }



        // Control forward and back directions in moving direction and rotation
        CorrectPosInHAxis();

        // Example: Z axis, positiveDirection true, facing back gives 180+90+0 = 270; X axis,
        // positiveDirection false, facing forward gives 0+180+180 = 360, wrapped to 0.
        if (!isRotating) {
            if (fw) {
                yRot = 0 + deltaAngle + directionAngle;
            } else {
                yRot = 180 + deltaAngle + directionAngle;
            }

            if (yRot >= 360) {
                yRot -= 360;
            }

            transform.eulerAngles = new Vector3(0f, yRot, 0f);
        }
        

        StopNearWall();

        // back wall checker for direction flip
        CheckBackDistance();

        setAnimatorValues();
        

        // Caps the fall speed at minVelocityY (default -10) and leaves horizontal velocity as it
        // is.
        if (GetComponent<Rigidbody>().velocity.y < minVelocityY)
            GetComponent<Rigidbody>().velocity = new Vector3(GetComponent<Rigidbody>().velocity.x, minVelocityY, GetComponent<Rigidbody>().velocity.z);

        velocityY = GetComponent<Rigidbody>().velocity.y;
    }

    void LateUpdate() {
        // Runs after the movement of the frame, so the chicken sits 0.3 below the boss with its
        // rotation and double its scale.
        if (chicken) {
            chicken.transform.position = transform.position - new Vector3(0f, 0.3f, 0f);
            chicken.transform.rotation = transform.rotation;
            chicken.transform.localScale = transform.localScale * 2;
        }
    }

    void OnTriggerEnter(Collider collider) {
        // With default JumpHeight the upward force is 70 × 9.8 = 686, applied once per trap entry
        // unless already hit.
        if (collider.gameObject.tag == "Trap" && !isHit) {
            float jump = 9.8f;
            GetComponent<Rigidbody>().AddForce(Vector3.up * JumpHeight * jump);
        }

        if (collider.gameObject.tag == "trigger") {
            flip_fw = true;
        }
    }

    void OnCollisionEnter(Collision collision) {
        // The first hit from the player or an "apelsinas" object starts the defeat sequence,
        // records analytics and calls the player's DisableControls with true and 60.
        if (collision.gameObject.tag == "Player" || collision.gameObject.tag == "apelsinas") {

            if (!isHit) {
                Hit();
                Main.m_Instance.Get<Analitics>().SaveEnemyhitTime();
                Main.m_Instance.Get<Analitics>().AddEnemieHitCount();
                Registry.player.GetComponent<CustomCharacterController>().DisableControls(true, 60f);
            }
        }
    }

    private void startToValue() {
        isRotating = true;
    }

    private void completeToValue() {
        isRotating = false;
    }

    /// <summary>
    /// Per-frame iTween callback that applies the interpolated yaw directly.
    /// </summary>
    private void updateToValue(float newValue) {
        yRot = newValue;
        transform.eulerAngles = new Vector3(0f, yRot, 0f);
    }

    /// <summary>
    /// Changes the movement axis from one to another. (X/Z)
    /// </summary>
    /// <param name="coords">Transform.position of the side we go (Callanix)</param>
    private void ChangeAxis(float[] coords) {
        // coords[0] is used as the x to pin when switching to Z and coords[1] as the z to pin when
        // switching to X.
        if (moveAxis == "X") {
            ChangeAxisToZ(coords[0]);
        } else {
            ChangeAxisToX(coords[1]);
        }
    }

    /// <summary>
    /// A back wall closer than 0.5 first reverses facing; the facing then picks the right-turn or
    /// left-turn switch.
    /// </summary>
    private void ChangeAxisToRight0(float[] coords) {
        if (distanceBk < 0.5) {
            fw = !fw;
        }

        if (fw) {
            ChangeAxisToRight(coords);
        } else {
            ChangeAxisToLeft(coords);
        }
    }

    /// <summary>
    /// A right turn from X onto Z inverts positiveDirection, while from Z onto X it keeps it;
    /// ChangeAxisToLeft is the mirror case.
    /// </summary>
    private void ChangeAxisToRight(float[] coords) {
        if (moveAxis == "X") {
            positiveDirection = !positiveDirection;
            ChangeAxisToZ(coords[0]);
        } else {
            ChangeAxisToX(coords[1]);
        }
    }

    private void ChangeAxisToLeft0(float[] coords) {
        if (distanceBk < 0.5) {
            fw = !fw;
        }

        if (fw) {
            ChangeAxisToLeft(coords);
        } else {
            ChangeAxisToRight(coords);
        }
    }

    private void ChangeAxisToLeft(float[] coords) {
        if (moveAxis == "X") {
            ChangeAxisToZ(coords[0]);
        } else {
            positiveDirection = !positiveDirection;
            ChangeAxisToX(coords[1]);
        }
    }

    /// <summary>
    /// Tweens deltaAngle to 90 over 0.5 s through RotateTo, pins x and moves the body 0.5 along Z
    /// in the travel direction, e.g. -0.5 when facing forward with positiveDirection false.
    /// </summary>
    private void ChangeAxisToZ(float xPos) {
        moveAxis = "Z";
        LeanTween.cancel(gameObject, axis_rot_id);
        axis_rot_id = LeanTween.value(gameObject, "RotateTo", deltaAngle, 90f, .5f);
        Debug.LogWarning(deltaAngle + " > " + 90);
        deltaX = xPos;
        GetComponent<Rigidbody>().position = new Vector3(deltaX, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z + (0.5f * BoolToDirection(fw) * BoolToDirection(positiveDirection)));

        if (pushBackwards) {
            flip_fw = true;
            thrustTime = 0f;
        }
    }

    /// <summary>
    /// Same as ChangeAxisToZ for the X axis: deltaAngle goes to 180, z is pinned and x moves 0.5 in
    /// the travel direction.
    /// </summary>
    private void ChangeAxisToX(float zPos) {
        moveAxis = "X";
        LeanTween.cancel(gameObject, axis_rot_id);
        axis_rot_id = LeanTween.value(gameObject, "RotateTo", deltaAngle, 180f, .5f);
        Debug.LogWarning(deltaAngle + " > " + 180);
        deltaZ = zPos;
        GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x + (0.5f * BoolToDirection(fw) * BoolToDirection(positiveDirection)), GetComponent<Rigidbody>().position.y, deltaZ);

        if (pushBackwards) {
            flip_fw = true;
            thrustTime = 0f;
        }
    }

    /// <summary>
    /// LeanTween value callback, called by name, that sets the yaw offset used by FixedUpdate.
    /// </summary>
    private void RotateTo(float degree) {
        deltaAngle = degree;
    }

    private void CorrectPosInHAxis() {
        if (moveAxis == "X") {
            GetComponent<Rigidbody>().position = new Vector3(GetComponent<Rigidbody>().position.x, GetComponent<Rigidbody>().position.y, deltaZ);
        }
        else {
            GetComponent<Rigidbody>().position = new Vector3(deltaX, GetComponent<Rigidbody>().position.y, GetComponent<Rigidbody>().position.z);
        }
    }

    /// <summary>
    /// Measures the distance to the nearest obstacle ahead.
    /// </summary>
    void StopNearWall() {
        // Casts from half a unit above the pivot, up to 10 units in the travel direction; a miss
        // resets the distance to 1.
        origin = transform.position + Vector3.up * 0.5f;


        if (moveAxis == "X") {
            if (Physics.Raycast(origin, Vector3.right * direction, out hit_fw, 10f, finalMask)) {
                fwRayObjTag = hit_fw.collider.gameObject.tag;
                fwRayObjLayer = hit_fw.collider.gameObject.layer;
                Debug.DrawLine(origin, hit_fw.point, Color.yellow);
                distanceFw = hit_fw.distance;
            } else {
                fwRayObjTag = string.Empty;
                fwRayObjLayer = -1;
                distanceFw = 1f;
            }
        } else {
            if (Physics.Raycast(origin, Vector3.forward * direction, out hit_fw, 10f, finalMask)) {
                fwRayObjTag = hit_fw.collider.gameObject.tag;
                fwRayObjLayer = hit_fw.collider.gameObject.layer;
                Debug.DrawLine(origin, hit_fw.point, Color.yellow);
                distanceFw = hit_fw.distance;
            } else {
                fwRayObjTag = string.Empty;
                fwRayObjLayer = -1;
                distanceFw = 1f;
            }
        }
    }

    void CheckBackDistance() {
        // Casts up to 30 units opposite the travel direction; a miss leaves distanceBk at 1, which
        // the 0.5 checks in the axis-change methods treat as clear.
        origin = transform.position + Vector3.up * 0.5f;


        if (moveAxis == "X") {
            if (Physics.Raycast(origin, -Vector3.right * direction, out hit_fw, 30f, finalMask)) {
                backRayObjTag = hit_fw.collider.gameObject.tag;
                backRayObjLayer = hit_fw.collider.gameObject.layer;
                Debug.DrawLine(origin, hit_fw.point, Color.magenta);
                distanceBk = hit_fw.distance;
            }
            else {
                backRayObjTag = string.Empty;
                backRayObjLayer = -1;
                distanceBk = 1f;
            }
        }
        else {
            if (Physics.Raycast(origin, -Vector3.forward * direction, out hit_fw, 30f, finalMask)) {
                backRayObjTag = hit_fw.collider.gameObject.tag;
                backRayObjLayer = hit_fw.collider.gameObject.layer;
                Debug.DrawLine(origin, hit_fw.point, Color.magenta);
                distanceBk = hit_fw.distance;
            }
            else {
                backRayObjTag = string.Empty;
                backRayObjLayer = -1;
                distanceBk = 1f;
            }
        }

        // A player behind an unhit boss makes it turn to face them.
        if (backRayObjTag == "Player" && !isHit) {
            flip_fw = true;
        }
    }

    /// <summary>
    /// Returns the absolute normal component along the axis: 1 for a wall facing the axis, 0 for
    /// flat ground.
    /// </summary>
    float GetHitAngle(Vector3 normal) {
        float angle = 0;
        if (moveAxis == "X") {
            angle = Mathf.Abs(normal.x);
        } else {
            angle = Mathf.Abs(normal.z);
        }
        return angle;
    }

    int BoolToDirection(bool param) {
        return param ? 1 : -1;
    }

    string BoolToString(bool param) {
        return param ? "true" : "false";
    }

    /// <summary>
    /// Builds C# source text, e.g. "new Vector3 (1f, 2f, 3f)".
    /// </summary>
    string Vec3ToString(Vector3 param) {
        return "new Vector3 (" + param.x + "f, " + param.y + "f, " + param.z + "f)";
    }

    void StopHorizontalMovement() {
        GetComponent<Rigidbody>().velocity = new Vector3(0, GetComponent<Rigidbody>().velocity.y, 0);
    }

    /// <summary>
    /// Sets the flag and the countdown that Update decrements.
    /// </summary>
    public void DisableControls(float sec) {
        disabledControls = true;
        timeToEnableControls = sec;
    }

    void setAnimatorValues() {
    }

    /// <summary>
    /// Example: facing back with positiveDirection false gives -1 × -1 = 1, so the rays point along
    /// +X or +Z.
    /// </summary>
    void SetDirection() {
        direction = BoolToDirection(fw) * BoolToDirection(positiveDirection);
    }

    /// <summary>
    /// Rays hit every layer except layer 2 (Unity's Ignore Raycast), layer 14 and the layers named
    /// "enemy" and "trap".
    /// </summary>
    void SetFinalMask() {
        int ignoreLayer = 2;
        int thisGameObjectLayer = 14;
        int thisGameObjectMask = 1 << thisGameObjectLayer;
        int enemyMask = 1 << LayerMask.NameToLayer("enemy");
        int trapMask = 1 << LayerMask.NameToLayer("trap");
        finalMask = ~(1 << ignoreLayer | thisGameObjectMask | enemyMask | trapMask);
    }

    /// <summary>
    /// Compares positions along the current axis and inverts the result for the negative direction;
    /// e.g. on X with positiveDirection false, x 3 against target 5 returns false.
    /// </summary>
    bool IsLeftFromTarget(GameObject target) {
        bool leftFw;
        if (moveAxis == "X") {
            leftFw = transform.position.x < target.transform.position.x;
        } else {
            leftFw = transform.position.z < target.transform.position.z;
        }
        return positiveDirection ? leftFw : !leftFw;
    }

    /// <summary>
    /// Turns rendering of this object and its children on or off without touching physics.
    /// </summary>
    public void show(bool param) {
        Renderer[] rends = GetComponentsInChildren<Renderer>();

        foreach (Renderer r in rends)
            r.enabled = param;
    }

    /// <summary>
    /// isHit blocks repeated hits and trap bounces, slows the chase to a drift and stops the
    /// player-behind flip. Scale tweens to 1 over 2 s, then CompleteSmallHrothorg runs; the main
    /// sound stops after 0.1 s.
    /// </summary>
    public void Hit() {
        isHit = true;

        Hashtable options = new Hashtable();
        options.Add("ease", LeanTweenType.easeOutQuad);
        options.Add("onComplete", "CompleteSmallHrothorg");
        LeanTween.scale(gameObject, Vector3.one, 2f, options);

        if (swapSound)
            swapSound.GetComponent<BaseAction>().Execute();

        playMainSnd = false;
        Invoke("StopMainSnd", 0.1f);
    }

    void StopMainSnd() {
        if (GetComponent<AudioSource>())
            GetComponent<AudioSource>().Stop();
    }

    /// <summary>
    /// Hides the boss, shows the chicken and tweens scale to 6 over 0.5 s; FinishScreen follows 5 s
    /// later.
    /// </summary>
    void CompleteSmallHrothorg() {
        show(false);

        if (chicken)
            chicken.SetActive(true);

        Hashtable options = new Hashtable();
        options.Add("ease", LeanTweenType.easeInQuad);
        LeanTween.scale(gameObject, new Vector3(6f, 6f, 6f), 0.5f, options);

        Invoke("FinishScreen", 5f);
    }

    void FinishScreen() {
        // Sends the "Execute" command to the finish trigger's CallaNixObject.
        if (finishTrigger)
            finishTrigger.GetComponent<CallaNixObject>().ExecuteCommand("Execute", null);
    }

    /// <summary>
    /// Starts the chase in FixedUpdate; Deactivate sets h back to zero.
    /// </summary>
    public void Activate() {
        active = true;
    }

    public void Deactivate() {
        active = false;
    }

    public void Enable() {
        // deltaX is shifted by the same 5 so that, on the Z axis, CorrectPosInHAxis does not pull
        // the boss back.
        transform.position += new Vector3(-5f, 10f, 0f);
        deltaX -= 5f;

        show(true);
    }

    /// <summary>
    /// Hides the boss and deactivates the chicken.
    /// </summary>
    public void Disable() {
        show(false);

        if (chicken)
            chicken.SetActive(false);
    }
}
