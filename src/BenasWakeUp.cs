/*
 * Wakes the target's Benas component when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class BenasWakeUp : MonoBehaviour
{
	public Transform target;

	private Benas benasData;

	private void Start()
	{
		if (target)
		{
			benasData = target.GetComponent<Benas>();
		}
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			benasData.WakeUp();
		}
	}
}
