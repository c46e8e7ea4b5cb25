/*
 * A collectable that shows one random child model and lets that model rotate only while it is on
 * screen. When the Player touches it, it tweens up and away, adds one to Registry.score and is
 * destroyed. Drop works the other way for a reused object: it spends a point, reappears above the
 * player, tweens outward and then deactivates.
 */
using UnityEngine;
using Holoville.HOTween;

public class Coin : MonoBehaviour
{
	public Coin.axisEnum activeAxis;
	public Transform m_ActiveObject;

	//In which direction collectable can be dropped
	public bool positiveDirection = true;

	private void Start()
	{
		// Int Random.Range excludes the maximum, so the index always names an existing child; with
		// no children the loop does nothing.
		int activeIndex = Random.Range(0, base.transform.childCount);
		for (int i = 0; i < base.transform.childCount; i++)
		{
			base.transform.GetChild(i).gameObject.SetActive(activeIndex == i);
			if (activeIndex == i)
			{
				m_ActiveObject = base.transform.GetChild(i);
			}
		}

		DisableRotation();
	}

	private void OnBecameVisible()
	{
		EnableRotation();
	}

	private void OnBecameInvisible()
	{
		DisableRotation();
	}

	private void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			if (base.gameObject.GetComponent<CircularMovement>())
			{
				base.gameObject.GetComponent<CircularMovement>().ExecuteCommand("Stop");
			}
			// Turning the collider off keeps the coin from scoring a second time during the 0.45 s
			// before it is destroyed.
			base.gameObject.GetComponent<Collider>().enabled = false;

			// Vector 3 new pos
			Vector3 newPos;
			if (activeAxis == Coin.axisEnum.X)
			{
				// For example, with positiveDirection true the coin moves 3 up and 5 toward -Z;
				// with false it moves toward +Z.
				newPos = new Vector3(base.transform.position.x, base.transform.position.y + 3f, base.transform.position.z - 5f * BoolToDirection(positiveDirection));
			}
			else
			{
				newPos = new Vector3(base.transform.position.x + 5f * BoolToDirection(positiveDirection), base.transform.position.y + 3f, base.transform.position.z);
			}

			HOTween.To(base.transform, 0.5f, "position", newPos);

			Object.Destroy(base.gameObject, 0.45f);
			Registry.score++;
			SoundPlayer.m_Instance.PlaySound(SoundTypes.Coins);
		}
	}

	void DisableRotation()
	{
		if (m_ActiveObject && m_ActiveObject.GetComponent<Rotate>())
		{
			m_ActiveObject.GetComponent<Rotate>().enabled = false;
		}
	}

	void EnableRotation()
	{
		if (m_ActiveObject && m_ActiveObject.GetComponent<Rotate>())
		{
			m_ActiveObject.GetComponent<Rotate>().enabled = true;
		}
	}

	public void Drop(bool toLeft)
	{
		if (Registry.score > 0)
		{
			Registry.score--;
			base.transform.position = Registry.player.transform.position + new Vector3(0f, 1f, 0f);
			base.gameObject.SetActive(true);
			
			// Vector 3 new pos
			Vector3 newPos;
			if (activeAxis == Coin.axisEnum.X)
			{
				newPos = new Vector3(base.transform.position.x + 1 * BoolToDirection(toLeft), base.transform.position.y + 1.5f, base.transform.position.z - 2f * BoolToDirection(positiveDirection));
			}
			else
			{
				newPos = new Vector3(base.transform.position.x + 2f * BoolToDirection(positiveDirection), base.transform.position.y + 1.5f, base.transform.position.z + 1 * BoolToDirection(toLeft));
			}
			
			HOTween.To(base.transform, 0.35f, "position", newPos);
			
			// Deactivation at 0.325 s comes just before the 0.35 s tween ends; with a score of
			// zero, Drop changes nothing.
			base.Invoke("Disable", 0.325f);
		}
	}

	private void Disable()
	{
		base.gameObject.SetActive(false);
	}

	private int BoolToDirection(bool param){
		return param ? 1 : -1;
	}

	public enum axisEnum
	{
		X,
		Z
	}
}
