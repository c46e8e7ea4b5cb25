/*
 * Wakes the target's Bebras component when a Player-tagged collider enters this trigger while
 * active is true, or when WakeUp is called.
 */
using UnityEngine;

public class BebrasWakeUp : MonoBehaviour
{
	public Transform target;

	public bool active = true;

	private Bebras bebrasData;

	private void Start()
	{
		if (target)
		{
			bebrasData = target.GetComponent<Bebras>();
		}
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player" && active && bebrasData)
		{
			bebrasData.WakeUp();
		}
	}

	public void WakeUp()
	{
		if (bebrasData)
		{
			bebrasData.WakeUp();
		}
	}
}
