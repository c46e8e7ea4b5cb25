/*
 * Moves whatever enters this trigger, either instantly or, for a Player-tagged object with
 * tweenTarget set, through a LeanTween move. OnTriggerEnter filters the collider with CheckTarget,
 * then treats newPosition as an offset when relativePosition is set or as a world position
 * otherwise. A tweened player is switched off by DisablePlayer, and FinishedTweening, invoked
 * after the tween plus a short delay, hands tweenedPlayer to EnablePlayer.
 */
using UnityEngine;
using System.Collections;

public class ChangePosition : MonoBehaviour
{
	public string targetTag = "Player";
	public GameObject target;
	public Vector3 newPosition;
	public bool relativePosition = true;
	public bool tweenTarget;
	public float tweenTime = 1f;
	private Hashtable optional;
	private GameObject tweenedPlayer;
    /// <summary>
    /// Extra wait after the tween before the player is restored; the same total, tweenTime + 0.15
    /// s, is passed to DisableControls so both end together.
    /// </summary>
    private float DELAY_TIME_AFTER_TWEEN = 0.15f;

	private void Start ()
	{
		// Options table handed to every LeanTween.move call; here it only sets quadratic ease-out.
		optional = new Hashtable();
		optional.Add("ease", LeanTweenType.easeOutQuad);
	}
	
	private void Update ()
	{
	
	}

	private void OnTriggerEnter (Collider col)
	{
		GameObject activator = col.gameObject;

		if (CheckTarget(activator))
		{
			if (relativePosition)
			{
				// Only Player-tagged objects are tweened; any other matching object takes the
				// instant move below even when tweenTarget is set.
				if (tweenTarget && activator.tag == "Player")
				{
					tweenedPlayer = activator;
					DisablePlayer(activator);
					LeanTween.move(activator, activator.transform.position + newPosition, tweenTime, optional);
					Invoke("FinishedTweening", tweenTime + DELAY_TIME_AFTER_TWEEN);
				}
				else
				{
					activator.transform.position = new Vector3(activator.transform.position.x + newPosition.x, activator.transform.position.y + newPosition.y, activator.transform.position.z + newPosition.z);
				}
			}
			else
			{
				if (tweenTarget && activator.tag == "Player")
				{
					tweenedPlayer = activator;
					DisablePlayer(activator);
					Vector3 moveTo = new Vector3(newPosition.x, newPosition.y, newPosition.z);
					LeanTween.move(activator, moveTo, tweenTime, optional);
					Invoke("FinishedTweening", tweenTime + DELAY_TIME_AFTER_TWEEN);
				}
				else
				{
					activator.transform.position = new Vector3(newPosition.x, newPosition.y, newPosition.z);
				}
			}
		}
	}

	private void FinishedTweening()
	{

		EnablePlayer(tweenedPlayer);
		tweenedPlayer = null;
	}

	private bool CheckTarget (GameObject go)
	{
		bool checker = false;
		// Either the assigned target object or a matching tag is enough. While a tweened player
		// carries the Invisible tag, only the target field can still match it.
		if (go == target || go.tag == targetTag)
		{
			checker = true;
		}

		return checker;
	}

	private void DisablePlayer(GameObject go)
	{
		// The new tag and trigger collider keep the moving player out of normal collisions during
		// the tween; EnablePlayer undoes each step.
		go.tag = "Invisible";
		if (go.GetComponent<Rigidbody>())
		{
			go.GetComponent<Rigidbody>().useGravity = false;
		}
		if (go.GetComponent<Collider>())
		{
			go.GetComponent<Collider>().isTrigger = true;
		}

        go.GetComponent<CustomCharacterController>().DisableControls(true, tweenTime + DELAY_TIME_AFTER_TWEEN);
        go.GetComponent<CustomCharacterController>().ShowPlayer(false);
	}

	private void EnablePlayer(GameObject go)
	{
		go.tag = "Player";
		
		if (go.GetComponent<Rigidbody>())
		{
			go.GetComponent<Rigidbody>().useGravity = true;
		}
		if (go.GetComponent<Collider>())
		{
			go.GetComponent<Collider>().isTrigger = false;
		}

        go.GetComponent<CustomCharacterController>().ShowPlayer(true);
    }

	private void OnDrawGizmos ()
	{
		Gizmos.color = Color.cyan;
		Gizmos.DrawCube ( new Vector3 (transform.position.x, transform.position.y, transform.position.z), new Vector3 (0.3f, 0.3f, 0.3f));
		Gizmos.DrawWireCube (transform.position, transform.GetComponent<Collider>().bounds.size);

        if (relativePosition)
        {
            Gizmos.DrawLine(transform.position, transform.position + newPosition);
            Gizmos.DrawSphere(transform.position + newPosition, 0.25f);
        }
        else
        {
            Gizmos.DrawLine(transform.position, newPosition);
            Gizmos.DrawSphere(newPosition, 0.25f);
        }
	}
}
