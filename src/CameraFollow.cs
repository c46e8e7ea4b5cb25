/*
 * Makes a camera follow m_Target with smoothing. Each frame it lerps its position toward target +
 * m_Offset + m_CurrentLookOffset and its rotation toward the look point target +
 * m_CurrentLookOffset, so it looks back along m_Offset. The zoom methods shorten or lengthen
 * m_Offset by a fixed distance, and RotateCameraTarget turns the offsets about the vertical axis.
 * A coroutine can run the same follow steps with the fixed time step until it is cancelled.
 */
using UnityEngine;
using System.Collections;

public class CameraFollow : CallaNixObject
{
	private Vector3 m_InitPosition;
	private Vector3 m_InitRotation;
	private Vector3 m_InitOffset;
	private Vector3 m_InitLookOffset;
	public Transform m_Target;
	public Vector3 m_Offset;
	public Vector3 m_LookOffset = new Vector3(0f, 3f, 6f);
	public Vector3 m_CurrentLookOffset;
	public float m_FollowSpeed = 5f;
	private Quaternion m_LookDir;
	private bool m_Zoomed;

	public bool m_ProcessCoroutine = false;

	void Awake()
	{
		// Fills the inherited commandsArray with the names of the zoom methods.
		commandsArray = new string[] { "ZoomIn", "ZoomOut", "ZoomTo" };
	}

	public void ZoomTo()
	{
		if (m_Zoomed) return;
		ZoomWithValue(4f);
		m_Zoomed = true;
	}

	public void ZoomIn()
	{
		// m_Zoomed stops repeated zoom-ins from shortening the offset again.
		if (m_Zoomed)
			return;

		ZoomWithValue(4f);
		m_Zoomed = true;
	}

	public void ZoomOut()
	{
		// Unguarded, unlike ZoomIn: every call adds another 4 units of distance.
		ZoomWithValue(-4f);
		m_Zoomed = false;
	}

	public void Start()
	{
		m_InitPosition = transform.position;
		m_InitRotation = transform.eulerAngles;
		m_InitOffset = m_Offset;
		m_InitLookOffset = m_LookOffset;
		m_CurrentLookOffset = m_LookOffset;
	}

	public void PositionToPlayer()
	{
		transform.position = m_Target.position + m_Offset + m_CurrentLookOffset;
		transform.rotation = Quaternion.LookRotation(m_Target.position + m_CurrentLookOffset - transform.position);
	}

	public void ZoomCoroutine()
	{
		m_ProcessCoroutine = true;
		// Runs alongside LateUpdate, so while it is active the camera is moved twice a frame.
		StartCoroutine(CameraCoroutine());
	}

	public void CancelZoomCoroutine()
	{
		m_ProcessCoroutine = false;
	}

	private IEnumerator CameraCoroutine()
	{
		while(m_ProcessCoroutine)
		{
			// Uses Time.fixedDeltaTime as the step every frame, whatever the real frame time, and
			// unlike LateUpdate it does not check for a missing target.
			UpdateRotation(Time.fixedDeltaTime);
			SmoothFollow(Time.fixedDeltaTime);
			yield return null;
		}
		yield return null;
	}

	public void ZoomWithValue(float reduction)
	{
		// Shortens the offset by reduction units along its own direction. A magnitude of 10 with 4
		// gives a factor of 0.6 and a length of 6, and -4 then gives 1 + 4/6, which brings it back
		// to 10. The magnitude must stay above the reduction, or the offset collapses to zero or
		// flips.
		m_Offset *= (1f - reduction / m_Offset.magnitude);
	}

	public void ChangeLookOffset(Vector3 v)
	{
		m_CurrentLookOffset = v;
	}

	public void RotateCameraTarget(float angle)
	{
		// Turns all three offsets by angle degrees about the world Y axis, so the camera circles
		// the target.
		m_Offset = Quaternion.Euler(0, angle, 0) * m_Offset;
		m_LookOffset = Quaternion.Euler(0, angle, 0) * m_LookOffset;
		m_CurrentLookOffset = Quaternion.Euler(0, angle, 0) * m_CurrentLookOffset;
	}

	void LateUpdate()
	{
		// LateUpdate runs after Update, so the target has already moved this frame.
		if (!m_Target)
			return;

		SmoothFollow();
		UpdateRotation();
	}

	private void UpdateRotation(float step = -1)
	{
		// -1 is the sentinel for using this frame's Time.deltaTime.
		if (step == -1f)
			step = Time.deltaTime;

		m_LookDir = Quaternion.LookRotation(m_Target.position + m_CurrentLookOffset - transform.position);
		transform.rotation = Quaternion.Lerp(transform.rotation, m_LookDir, 4f * step);
	}

	private void SmoothFollow(float step = -1)
	{
		if (step == -1f)
			step = Time.deltaTime;

		// Lerp clamps its factor to 1. At 60 fps with speed 5, the camera covers about 8% of the
		// remaining distance per frame, and any step of 0.2 s or more snaps it onto the goal.
		transform.position = Vector3.Lerp(transform.position, m_Target.position + m_Offset + m_CurrentLookOffset, step * m_FollowSpeed);
	}
}
