/*
 * Wakes the target's Meska component when a collider tagged Player enters this trigger.
 */
using UnityEngine;

public class MeskaWakeUp : MonoBehaviour
{
	public Transform target;

	private Meska meskaData;

	private void Start()
	{
		if (target)
		{
			meskaData = target.GetComponent<Meska>();
		}
	}

	private void Update()
	{
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			meskaData.WakeUp();
		}
	}
}
