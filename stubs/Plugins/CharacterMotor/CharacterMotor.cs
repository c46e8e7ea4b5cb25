// Replacement of the CharacterMotor package: moves and turns its object's Rigidbody as
// CustomCharacterController asks (MoveTo, RotateToDirection, ManageSpeed). The engine stand-in has
// no physics, so each fixed step this motor also moves the transform by the Rigidbody's horizontal
// velocity; height stays (without gravity and ground contacts a jump would rise for ever).
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	private Rigidbody m_Rigidbody;

	void Awake()
	{
		m_Rigidbody = GetComponent<Rigidbody>();
	}

	// Speeds the body up towards destination by acceleration (units per second squared); nothing
	// happens once it is within stopDistance. ignoreY leaves height out of the distance and the push.
	public void MoveTo(Vector3 destination, float acceleration, float stopDistance, bool ignoreY)
	{
		Vector3 direction = destination - transform.position;
		if (ignoreY)
			direction.y = 0;
		if (direction.magnitude <= stopDistance)
			return;

		m_Rigidbody.velocity += direction.normalized * acceleration * Time.fixedDeltaTime;
	}

	// Turns the body towards lookPosition, turnSpeed being the share of the turn done per second.
	public void RotateToDirection(Vector3 lookPosition, float turnSpeed, bool ignoreY)
	{
		Vector3 direction = lookPosition - transform.position;
		if (ignoreY)
			direction.y = 0;
		if (direction.magnitude < 0.01f)
			return;

		Quaternion target = Quaternion.LookRotation(direction);
		Quaternion rotation = Quaternion.Lerp(m_Rigidbody.rotation, target, Mathf.Clamp(turnSpeed * Time.fixedDeltaTime, 0f, 1f));
		m_Rigidbody.rotation = rotation;
	}

	// Slows the body down by deceleration (share of the speed lost per second) and caps its speed
	// at maxSpeed. ignoreY leaves the vertical speed (jumps, falls) alone.
	public void ManageSpeed(float deceleration, float maxSpeed, bool ignoreY)
	{
		Vector3 velocity = m_Rigidbody.velocity;
		float y = velocity.y;
		if (ignoreY)
			velocity.y = 0;

		velocity *= Mathf.Clamp(1f - deceleration * Time.fixedDeltaTime, 0f, 1f);
		if (velocity.magnitude > maxSpeed)
			velocity = velocity.normalized * maxSpeed;

		if (ignoreY)
			velocity.y = y;
		m_Rigidbody.velocity = velocity;
	}

	// Does the physics engine's part for this body: moves it by its horizontal velocity, keeping the
	// frozen axes.
	void FixedUpdate()
	{
		if (m_Rigidbody == null || m_Rigidbody.isKinematic)
			return;

		Vector3 step = m_Rigidbody.velocity * Time.fixedDeltaTime;
		RigidbodyConstraints constraints = m_Rigidbody.constraints;
		if ((constraints & RigidbodyConstraints.FreezePositionX) != 0)
			step.x = 0;
		step.y = 0;
		if ((constraints & RigidbodyConstraints.FreezePositionZ) != 0)
			step.z = 0;
		transform.position += step;
	}
}
