/*
 * Stores Inspector-set position, rotation, zoom, relative flags and tween time; its Start and
 * Update do nothing.
 */
using UnityEngine;

public class CommandData : MonoBehaviour
{
	public Vector3 position;
	public Vector3 rotation;
	public float zoom;

	public bool relativePosition = true;
	public bool relativeRotation = true;

	public float tweenTime = 1f;

	private void Start()
	{
	}

	private void Update()
	{
	}
}
