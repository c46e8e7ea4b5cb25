/*
 * Moves this object each frame around an ellipse centred on its start position, in the X–Y plane
 * or, for axis Z, the Z–Y plane. While a Player-tagged collider is inside the trigger, it is
 * parented to this object so it is carried along.
 */
using UnityEngine;

public class CircleMovement : MonoBehaviour
{
	private const float TO_RAD = 0.017453292f;
	public CircleMovement.axisEnum axis;
	public float radius = 1f;
	public float hMultiplier = 1f;
	public float vMultiplier = 1f;
	public float speed = 1f;
	public float degree;
	private float radian;
	private float x;
	private float y;
	private float z;
	private float x0;
	private float y0;
	private float z0;

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.red;

		Vector3 position = new Vector3(transform.position.x, transform.position.y - radius * vMultiplier, transform.position.z);
		Transform cubeRot = base.transform.Find("Cube Rot");
		if (cubeRot != null)
		{
			Gizmos.DrawWireCube(position, cubeRot.GetComponent<Collider>().bounds.size);
		}
		Gizmos.DrawLine(base.transform.position, position);
	}

	private void Awake()
	{
		Debug.LogWarning(name + ": 'CircleMovement' is obsolete. Use 'CircularMovement'.");
	}

	private void Start()
	{
		x0 = base.transform.position.x;
		y0 = base.transform.position.y;
		z0 = base.transform.position.z;
	}

	private void Update()
	{
		// speed is in degrees per frame, so the rate depends on frame rate: speed 1 at 60 fps
		// makes one turn every 6 seconds.
		degree += speed;
		degree %= 360f;
		radian = degree * TO_RAD;
		if (axis == CircleMovement.axisEnum.X)
		{
			// At degree 0 the object sits radius*hMultiplier out along +X from the start; at 90 it
			// sits radius*vMultiplier below the start.
			x = x0 + Mathf.Cos(radian) * radius * hMultiplier;
			y = y0 - Mathf.Sin(radian) * radius * vMultiplier;
			z = z0;
		}
		else
		{
			x = x0;
			y = y0 - Mathf.Sin(radian) * radius * vMultiplier;
			z = z0 + Mathf.Cos(radian) * radius * hMultiplier;
		}
		base.transform.position = new Vector3(x, y, z);
	}
	
	void OnTriggerEnter(Collider other) {
		if (other.gameObject.tag == "Player") {
		 	other.transform.parent = transform;
		}
	 }
 
	 void OnTriggerExit(Collider other) {
		if (other.gameObject.tag == "Player") {
		 	other.transform.parent = null;
		}
	 }

	public enum axisEnum
	{
		X,
		Z
	}
}
