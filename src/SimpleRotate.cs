using UnityEngine;

/// <summary>
/// Spins the object around its up axis while enabled (the wardrobe item shown by a chest).
/// </summary>
public class SimpleRotate : MonoBehaviour
{
	public float speed = 90f;

	void Update()
	{
		transform.Rotate(Vector3.up * speed * Time.deltaTime);
	}
}
