/*
 * Runs a path-bound, Rigidbody-driven player character whose movement input is assigned from
 * outside this class through m_Input. Each Update picks ground or air acceleration, refreshes the
 * animator, freezes the off-path axis, handles wall slide, rope and edge hanging, ticks the timed
 * flags and builds a world-space move target. FixedUpdate refreshes the grounded state with a
 * short downward ray, caps speed and hands rotation and movement to CharacterMotor. Grabbing a
 * rope or edge makes the body kinematic and pins it each frame until release, which starts a
 * cooldown that blocks grabbing again.
 */
using UnityEngine;
using System.Collections;

public class CustomCharacterController : MonoBehaviour {
	
	/// <summary>
	/// Kept so SetTitleText can stop a title that is still showing before it starts the next one.
	/// </summary>
	private Coroutine m_lastTitleRoutine;
	private GameObject m_Model;         // Reference to the model
	private Animator m_Animator;        // Reference to the animator component.
	private CharacterMotor m_Motor;     // Reference to the motor
	
	public int			m_ID;				// Id to identify player when IA
	public Vector3 		m_MoveDirection;	// Direction of movement
	private Vector3 	m_Direction;        // The direction in which the character is facing. Transform rotates towards this direction.
	public bool			m_DisabledControls; // Enables or disables controls
	public float		m_DisabledControlsTimer; // Used for automatically disable controls
	public bool 		m_DisableJumpOnRope;	// Enables or disables jump on rope
	public float		m_DisableJumpOnRopeTimer;	// Used for automatically disable jump on rope
	public bool 		m_DisableJumpOnEdge;	// Enables or disables jump on edge
	public float		m_DisableJumpOnEdgeTimer;	// Used for automatically disable jump on edge
	public bool 		m_Slow;
	public bool			m_ActionWaiting;
	private Collider 	m_Collider;
	
	[HideInInspector] public Rigidbody 	m_RigidBody;
	public bool 					m_Grounded;
	private Vector3 				m_StartPosition;				// Used when rotate the player
	/// <summary>
	/// The path axis. Its larger horizontal component picks which position axis ProcessSnapOnPath
	/// leaves free, and RotatePlayer changes it at turns.
	/// </summary>
	public Vector3 					m_ForwardDirecion;				// Used when rotate the player
	private float 					m_CurrentAccel;        // The current acceleration value
	private float 					m_CurrentDecel;        // The current deceleration value
	/// <summary>
	/// Angle in degrees between the ground normal and up. It is updated only when the ground ray
	/// hits a non-trigger collider, so it keeps its last value in the air.
	/// </summary>
	private float 					m_CurrentSlope;			// Current slope
	public float 					m_Input;				// Input movement
	public float					m_MovingObjectSpeed;	// Real speed if the player is on a MovingPlatform

	private TriggerRope 		m_RopeTrigger;
	private Transform 			m_Rope;
	private bool				m_OnRope;							// Variable used to attach to a rope
	private float				m_SwingTimer;						// Used to limit the numbers of swing before enter in idle on rope
	private bool 				m_OnEdge;				// Enables all behaviours when climbing to a platform
	private Transform 			m_EdgeTrigger;
	private Canvas 				m_TitleCanvas;

	// Variables are public for pass it to the trhow trajectory (used to draw preview)
	public Vector3 		m_ClimbForce = new Vector3(0, 8, 0);			// Force to use when climb to a platform
	public Vector3 		m_JumpForce = new Vector3(0, 13, 0);			// The force added to the character when the player jumps.
	public float		m_MaxSpeed = 9; 				// Max player speed
	public float 		m_Accel = 70;					// Variable to set the accel on ground
	public float		m_AirAccel = 18;					// Variable to set the accel on air
	public float 		m_Decel = 7.6f;					// Variable to set the deceleration on ground
	public float 		m_AirDecel = 1.1f;        // Variable to set the deceleration on air
	public float 		m_SlopeLimit = 40;				// Variables to set the slope
	public float 		m_SlideAmount = 35;				// Force to slide down on a impossible slopes
	public bool			m_Visible = true;
	/// <summary>
	/// Starts at 1 so the character faces along +forward before any input. It then keeps the last
	/// nonzero m_Input for facing, rope swing and the RotatePlayer offset.
	/// </summary>
	[HideInInspector] public float 		m_LastInput = 1;		// Variable that stores the last value true value of input

	void Awake()
	{
		// Awake needs a child named "Model" with an Animator, a child named "Canvas" with Canvas
		// and face components, and Rigidbody, Collider and CharacterMotor on this object.
		m_Model 			= transform.Find("Model").gameObject;
		m_RigidBody 		= GetComponent<Rigidbody>();
		m_Collider 			= GetComponent<Collider>();
		m_Motor 			= GetComponent<CharacterMotor>();
		m_Animator 			= transform.Find("Model").GetComponent<Animator>();
		m_StartPosition 	= transform.position;
		m_ForwardDirecion 	= Vector3.right;
		m_TitleCanvas = transform.FindChild("Canvas").GetComponent<Canvas>();
		m_TitleCanvas.GetComponent<face>().m_Camera = Camera.main;
	}

	void FixedUpdate()
	{
		m_Grounded = IsGrounded ();
		// The speed cap runs even while controls are disabled, so knockback and wall jumps are
		// still limited. Slow mode subtracts 7, so the default cap of 9 becomes 2.
		m_Motor.ManageSpeed(m_CurrentDecel, m_MaxSpeed + (m_Slow?-7:0), true);
		
		if (m_DisabledControls)
			return;
		// Aims at a point one unit along forward times the last input. With m_LastInput = -1 the
		// point lies behind the character, so it turns around.
		m_Motor.RotateToDirection(transform.position + (m_ForwardDirecion) * GetLastInput (), 10, true);
		m_Motor.MoveTo(m_MoveDirection, m_CurrentAccel, 0.7f, true);
	}

	void Update()
	{
		// Waking the body every frame keeps the physics engine from putting it to sleep while it
		// stands still.
		m_RigidBody.WakeUp ();
		// Uses the grounded state from the last FixedUpdate.
		m_CurrentAccel = m_Grounded ? m_Accel : m_AirAccel;
		m_CurrentDecel = m_Grounded ? m_Decel : m_AirDecel;
		
		// Update Animator
		ProcessAnimator();

		ProcessSnapOnPath ();
		
		ProcessWallSlide();
		ProcessRope();
		ProcessGrab ();
		
		// Process Timers
		ProcessTimer(ref m_DisabledControlsTimer, ref m_DisabledControls);
		ProcessTimer(ref m_DisableJumpOnRopeTimer, ref m_DisableJumpOnRope);
		ProcessTimer(ref m_DisableJumpOnEdgeTimer, ref m_DisableJumpOnEdge);
		
		// Set Last Input
		if(m_Input != 0) m_LastInput = m_Input;
		if ( Input.GetKeyDown (KeyCode.Space))
			Jump ();

		// Input movement
		m_Direction = m_ForwardDirecion * m_Input;
		// A world point rather than a direction: the position plus m_Direction, which MoveTo in
		// FixedUpdate steers toward.
		m_MoveDirection = transform.position + m_Direction;
	}

	public void Action ()
	{
		m_ActionWaiting = true;
	}

	public void Jump ()
	{
		if (m_DisabledControls)
			return;
		if (m_OnEdge)
		{
			ReleaseEdge();
			Jump (m_JumpForce);
			return;
		}
		if (m_OnRope)
		{
			ReleaseRope();
			Jump (m_JumpForce);
			return;
		}
		
		float limit = m_SlopeLimit;
		limit = 57;
		// limit is 57 degrees at this point. With the default m_SlopeLimit of 40, a 50-degree
		// slope still allows a jump while IsGrounded pushes the character down it.
		if (m_Grounded && m_CurrentSlope < limit)
			Jump (m_JumpForce);
		else
		{
			Debug.Log("Can not jump, m_CurrentSlope is: " + m_CurrentSlope + " limit is: " + limit);
			
			// Wall jump. Controls lock for 0.2 s so input cannot steer straight back. The velocity
			// is (0, 9.1, 0) plus m_Direction × -10, so with input 1 along +x the character moves
			// off at 10 units/s along -x.
			if (!m_Grounded && IsWallInFront())
			{
				DisableControls(true, 0.2f);
				m_RigidBody.velocity = m_JumpForce * 0.7f + m_Direction * -10;
				if (Random.Range (0,100) < 45)
					SoundPlayer.m_Instance.PlaySound(SoundTypes.JumpSara, SoundTypes.JumpOscar, SoundTypes.JumpKai);
			}
		}
		
	}

	// Modify Y velocity when we are in a wall
	void ProcessWallSlide ()
	{
		if (IsWallInFront () && !m_Grounded)
		{
			// Only falling speed is capped, at -3 units/s. Upward velocity against a wall is left
			// alone.
			if (m_RigidBody.velocity.y < 0)
			{
				Vector3 vel = m_RigidBody.velocity;
				vel.y = Mathf.Clamp (vel.y, -3, Mathf.Infinity);
				m_RigidBody.velocity = vel;
			}
		}
	}
	
	/// <summary>
	/// Counts down only while the flag is set. The flag clears on the first call where the timer is
	/// at or below zero, so DisableControls(true, 0.2f) lasts about 0.2 s plus one frame, and a
	/// timer of 0 clears on the next call.
	/// </summary>
	void ProcessTimer (ref float Timer, ref bool Enable, System.Action EndDelegate = null)
	{
		if (Enable)
		{
			if (Timer > 0.0f)
				Timer -= Time.deltaTime;
			else
			{
				Enable = false;
				Timer = 0.0f;
				if (EndDelegate != null)
					EndDelegate();
			}
		}
	}

	void ProcessAnimator ()
	{
		// While the model is hidden, no animator parameters change.
		if (!m_Visible)
			return;
		m_Animator.SetBool ("NearBox", IsPushableInFront());
		m_Animator.SetBool ("OnGround", m_Grounded);
		m_Animator.SetBool ("InAir", !m_Grounded);
		// Reports 0 while controls are disabled, so knockback and edge hangs don't play the run
		// blend.
		m_Animator.SetFloat ("Speed", CanControl() ? m_Direction.magnitude : 0);
		m_Animator.SetBool ("Forward", m_Input < 0);
		m_Animator.SetBool ("OnWall", IsWallInFront () && !m_Grounded);

		m_Animator.SetBool ("OnRope", m_OnRope);
		float ropePos = m_Animator.GetFloat ("RopePosition");
		// Eases RopePosition toward -1 while there is any input and back to 0 without input, at 3
		// units per second, so a full change takes about a third of a second.
		ropePos = Mathf.MoveTowards (ropePos, m_Input != 0 ? -1 : 0, Time.deltaTime * 3);
		m_Animator.SetFloat ("RopePosition", ropePos);
		
		m_Animator.SetBool ("OnEdge", m_OnEdge);
	}

	void ProcessSnapOnPath ()
	{
		// When |x| equals |z|, as on a 45-degree path, the else branch freezes X.
		bool alongX = Mathf.Abs (m_ForwardDirecion.x) > Mathf.Abs (m_ForwardDirecion.z) ? true : false;
		if (alongX)
			m_RigidBody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
		else
			m_RigidBody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezeRotation;

	}

	#region Rope
	void ProcessRope()
	{
		if (!m_OnRope)
			return;
		if (m_RopeTrigger == null)
			return;
		// Keeps the body upright and 1 unit below the rope. The swing gets a zero direction while
		// controls are disabled.
		transform.eulerAngles = new Vector3 (0, transform.eulerAngles.y, 0);
		transform.position = m_Rope.transform.position + new Vector3(0, -1, 0);
		m_RopeTrigger.Swing(m_DisabledControls ? Vector3.zero : m_Direction, m_LastInput);
	}
	#endregion

	void ProcessGrab ()
	{
		if (!m_OnEdge)
			return;
		// Uses the same offset as GrabEdge: 0.2 back from the edge and 1 below it. The pin is
		// applied before the control check, so the hang holds during the 0.5 s lock that GrabEdge
		// sets.
		transform.position = m_EdgeTrigger.position + (m_EdgeTrigger.forward * -0.2f) + Vector3.up * -1;
		if (m_DisabledControls)
			return;
		// A dot product above 0.1 means input toward the edge and climbs with (0, 8, 0) plus 5
		// along forward. Below -0.1 the character drops, and values in between keep it hanging.
		if (Vector3.Dot(m_Direction, m_EdgeTrigger.forward) > 0.1f) // Climb up
		{
			m_RigidBody.velocity = m_ClimbForce + transform.forward * 5;
			
			PlayClimbUpAnimation();
			ReleaseEdge();
			return;
		}
		if (Vector3.Dot(m_Direction, m_EdgeTrigger.forward) < -0.1f)
		{
			ReleaseEdge();
			return;
		}
	}
	

	void OnCollisionStay (Collision other)
	{
		// apply idle friction if collision tag is on increase friction and player is not 
		if (other.collider.tag == "Untagged" && m_Grounded)
		{
			if (m_Direction.magnitude == 0 && m_CurrentSlope < m_SlopeLimit)
			{
				if (m_RigidBody.velocity.magnitude < 2 && m_MovingObjectSpeed == 0)
				{
					m_RigidBody.velocity = Vector3.zero;
					m_Collider.sharedMaterial.frictionCombine = PhysicMaterialCombine.Average;
					return;
				}
			}
		}
		m_Collider.sharedMaterial.frictionCombine = PhysicMaterialCombine.Minimum;
	}

	#region Public
	public void RotatePlayer (float angle)
	{
		// Turns velocity and forward about Y by angle. For forward (1,0,0) and 90 degrees, the new
		// forward is (0,0,-1). The body then moves 1.5 units along the new axis on the side of the
		// last input.
		m_RigidBody.velocity = Quaternion.Euler(0, angle, 0) * m_RigidBody.velocity;
		m_StartPosition = transform.position;
		m_ForwardDirecion = Quaternion.Euler(0, angle, 0) * m_ForwardDirecion;
		m_RigidBody.transform.position += (m_LastInput > 0 ? m_ForwardDirecion : m_ForwardDirecion * -1) * 1.5f;
		Camera.main.GetComponent<CameraFollow>().RotateCameraTarget(angle);
	}
	public void RotatePlayer (Vector3 forward, float angle, bool changed = false)
	{
		m_StartPosition = transform.position;
		// Sets forward directly, reversed when changed is true, in which case the 1.5-unit shift
		// goes the other way. Velocity is not rotated in this overload.
		m_ForwardDirecion = forward * (changed?-1:1);
		if (!changed)
			m_RigidBody.transform.position += (m_LastInput > 0 ? m_ForwardDirecion : m_ForwardDirecion * -1) * 1.5f;
		else
			m_RigidBody.transform.position -= (m_LastInput > 0 ? m_ForwardDirecion : m_ForwardDirecion * -1) * 1.5f;
		Camera.main.GetComponent<CameraFollow>().RotateCameraTarget(angle);
	}

	public void Jump (Vector3 jumpVelocity)
	{
		if (Random.Range (0,100) < 45)
			SoundPlayer.m_Instance.PlaySound(SoundTypes.JumpSara, SoundTypes.JumpOscar, SoundTypes.JumpKai);
		// Clearing vertical speed makes every jump reach the same height whether the body was
		// rising or falling. VelocityChange adds jumpVelocity in local space without regard to
		// mass.
		m_RigidBody.velocity = new Vector3(m_RigidBody.velocity.x, 0f, m_RigidBody.velocity.z);
		m_RigidBody.AddRelativeForce(jumpVelocity, ForceMode.VelocityChange);
	}

	public void GetHit (Vector3 enemyPos)
	{
		// Ignored while controls are disabled. The 1.5 s lock below therefore also blocks repeat
		// hits.
		if (!CanControl())
			return;
		SoundPlayer.m_Instance.PlaySound(SoundTypes.AuchSara, SoundTypes.AuchOscar, SoundTypes.AuchKai);
		m_RigidBody.velocity = new Vector3(0,0,0);
		Vector3 playerPos = transform.position;
		playerPos.y = 0;
		enemyPos.y = 0;
		// A horizontal direction from the enemy to the player. If both share x and z, it
		// normalizes to zero and the knockback is only upward.
		Vector3 dir = (playerPos - enemyPos).normalized;
		StartCoroutine (LateHit(dir));
		DisableControls (true, 1.5f);
		PlayOnHitAnimation ();
	}
	
	IEnumerator LateHit (Vector3 dir)
	{
		// The knockback is set after the next physics step: 70 horizontal on the ground or 20 in
		// the air, plus 7 upward in both cases.
		yield return new WaitForFixedUpdate();
		if (m_Grounded)
			m_RigidBody.velocity = dir * 70 + Vector3.up * 7;
		else
			m_RigidBody.velocity = dir * 20 + Vector3.up * 7;
	}

	public void GrabRope (Transform rope, TriggerRope trigger)
	{
		// Refused during the 0.6 s cooldown after a release. Parenting to the rope makes the
		// kinematic body follow the rope's motion.
		if (!CanJumpOnRope())
			return;
		m_RopeTrigger = trigger;
		m_Rope = rope;
		m_RigidBody.velocity = Vector3.zero;
		m_RigidBody.isKinematic = true;
		m_RigidBody.interpolation = RigidbodyInterpolation.None;
		transform.SetParent(m_Rope);
		transform.position = m_Rope.transform.position + new Vector3(0, -1, 0);
		m_OnRope = true;
	}
	
	public void ReleaseRope()
	{
		// Expects an attached rope, because m_RopeTrigger is dereferenced. The cooldown stops the
		// rope trigger from grabbing the character again at once.
		DisableJumpOnRope (true, 0.6f);
		m_RopeTrigger.ReleaseRope(m_Direction);
		m_RopeTrigger = null;
		m_Rope = null;
		m_RigidBody.isKinematic = false;
		m_RigidBody.interpolation = RigidbodyInterpolation.Interpolate;
		transform.SetParent(null);
		m_OnRope = false;
	}

	public void GrabEdge (Transform t)
	{
		// Refused during the 1 s cooldown set by ReleaseEdge.
		if (!CanJumpOnEdge ())
			return;
		m_EdgeTrigger = t;
		DisableControls (true, 0.5f);
		m_RigidBody.velocity = Vector3.zero;
		m_RigidBody.isKinematic = true;
		m_RigidBody.interpolation = RigidbodyInterpolation.None;
		transform.position = t.position + (t.forward * -0.2f) + Vector3.up * -1;
		m_OnEdge = true;
	}
	
	public void ReleaseEdge ()
	{
		DisableJumpOnEdge (true, 1f);
		m_EdgeTrigger = null;
		m_OnEdge = false;
		m_RigidBody.isKinematic = false;
		m_RigidBody.interpolation = RigidbodyInterpolation.Interpolate;
	}
	#endregion

	#region Private
	private bool IsGrounded ()
	{
		// A 0.35-unit ray down from the pivot. Trigger hits don't count. Slopes steeper than the
		// limit that aren't tagged Pushable still count as ground, but each physics step adds a
		// downward force of m_SlideAmount.
		Debug.DrawLine(transform.position, transform.position + (Vector3.down * 0.35f));
		RaycastHit slopeHit;
		if (Physics.Raycast(transform.position, Vector3.down, out slopeHit, 0.35f))
		{
			if (!slopeHit.collider.isTrigger)
			{
				m_CurrentSlope = Vector3.Angle(slopeHit.normal, Vector3.up);
				if (m_CurrentSlope > m_SlopeLimit && slopeHit.transform.tag != "Pushable")
				{
					Vector3 slideForce = new Vector3(0, -m_SlideAmount, 0);
					m_RigidBody.AddForce (slideForce, ForceMode.Force);
				}
				
				return true;
			}
		}
		return false;
	}
	
	private bool IsPushableInFront ()
	{
		RaycastHit hit;
		// Casts 1 unit along m_Direction from 0.5 above the pivot and accepts non-trigger
		// "movable" or "box" colliders.
		if (Physics.Raycast(transform.position + Vector3.up * 0.5f, m_Direction, out hit, 1))
		{
			if (hit.collider.CompareTag("movable") || hit.collider.CompareTag("box"))
			{
				if (!hit.transform.GetComponent<Collider> ().isTrigger)
					return true;
			}
		}
		return false;
	}
	
	private bool IsWallInFront ()
	{
		RaycastHit wallHit;
		// A wall is an untagged non-trigger collider within 1 unit along m_Direction from the
		// pivot.
		if (Physics.Raycast (transform.position, m_Direction, out wallHit, 1))
		{
			if (wallHit.collider.CompareTag("Untagged") && !wallHit.transform.GetComponent<Collider> ().isTrigger)
					return true;
		}
		return false;
	}
	#endregion

	#region Abilities
	// Rope
	public bool IsOnRope ()
	{
		return m_OnRope;
	}

	// Edge
	public bool IsOnEdge ()
	{
		return m_OnEdge;
	}

	// Jump On Rope
	public bool CanJumpOnRope ()
	{
		return !m_DisableJumpOnRope;
	}
	
	// Jump On Edge
	public bool CanJumpOnEdge ()
	{
		return !m_DisableJumpOnEdge;
	}
		
	public float GetLastInput ()
	{
		return m_LastInput;
	}
	
	public bool CanControl ()
	{
		return !m_DisabledControls;
	}
	
	
	public void DisableControls (bool value = false, float timer = 0)
	{
		// Calling with the defaults re-enables control at once, because ProcessTimer ignores the
		// timer while the flag is false.
		m_DisabledControls = value;
		m_DisabledControlsTimer = timer;
	}
	
	void DisableJumpOnRope (bool value = false, float timer = 0)
	{
		m_DisableJumpOnRope = value;
		m_DisableJumpOnRopeTimer = timer;
	}
	
	void DisableJumpOnEdge (bool value = false, float timer = 0)
	{
		m_DisableJumpOnEdge = value;
		m_DisableJumpOnEdgeTimer = timer;
	}
	#endregion
	
	public void ShowPlayer (bool value)
	{
		// m_Visible also gates the animator updates and triggers.
		m_Visible = value;
		if(m_Model == null)
		{
			m_Model 			= transform.Find("Model").gameObject;
		}
		m_Model.SetActive (value);
	}

	public void SetSlow (bool value)
	{
		m_Slow = value;
	}
	
	public void SetMovingGroundObjectSpeed (float speed)
	{
		m_MovingObjectSpeed = speed;
	}
	// Animations
	public void PlayThrowAnimation ()
	{
		m_Animator.SetTrigger("Throw");
	}
	
	void PlayOnHitAnimation ()
	{
		if (!m_Visible)
			return;
		m_Animator.SetTrigger ("EnemyHit");
	}
	
	void PlayClimbUpAnimation ()
	{
		if (!m_Visible)
			return;
		m_Animator.SetTrigger ("ClimbUp1");
	}
	
	public void SetTitleText (string text, Color color)
	{
		// Stopping the old coroutine keeps its hide step from cutting the new text short.
		if(m_lastTitleRoutine != null)
		{
			StopCoroutine(m_lastTitleRoutine);
			m_lastTitleRoutine = null;
		}
		
		m_lastTitleRoutine = StartCoroutine(SetTitleTextProcess(text, color));
	}
	
	IEnumerator SetTitleTextProcess (string text, Color color)
	{
		var compText = m_TitleCanvas.transform.FindChild("Text").GetComponent<UnityEngine.UI.Text>();
		compText.text = text;	
		compText.color = color;
		m_TitleCanvas.gameObject.SetActive(true);
		// Stays visible for text length / 8 seconds, so 24 characters show for 3 s.
		yield return new WaitForSeconds(text.Length / 8f);
		m_TitleCanvas.gameObject.SetActive(false);
	}
}
