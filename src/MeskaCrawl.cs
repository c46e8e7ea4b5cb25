/*
 * Tells the target's Meska component to crawl while the target's own collider is inside this
 * trigger, starting on entry and stopping on exit.
 */
using UnityEngine;

public class MeskaCrawl : MonoBehaviour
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
		if (col.gameObject.transform == target)
		{
			meskaData.Crawl(true);
		}
	}

	private void OnTriggerExit(Collider col)
	{
		if (col.gameObject.transform == target)
		{
			meskaData.Crawl(false);
		}
	}
}
