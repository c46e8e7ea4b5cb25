/*
 * Holds up to five wind tubes the player is inside and makes the one with the highest acceleration
 * active. Each physics step it pushes the player's rigidbody up with that tube.
 */
using UnityEngine;

public class WindTubesActivator : MonoBehaviour {

	public GameObject[] tubes = new GameObject[5];
	public GameObject activeTube = null;
	public int itemsCount;
	
	CustomCharacterController m_Player;
	
	// Use this for initialization
	void Awake () 
	{
		for (int i=0; i<tubes.Length; i++) 
		{
			tubes[i] = null;
		}
		m_Player = GetComponent<CustomCharacterController>();
	}
	
	void FixedUpdate () 
	{
		if (activeTube)
		{
			// A kinematic body ignores forces, so the tracked tubes are dropped by resetting the
			// count.
			if (m_Player.m_RigidBody.isKinematic) 
			{
				itemsCount = 0;
				activeTube = null;
				
				return;
			}
			
			if (m_Player.m_RigidBody.velocity.y < activeTube.GetComponent<WindTube>().maxVelocityY)
			{
				// With acceleration 120 and a 0.02 fixed step, this adds 120 upward per step, and
				// only while vertical speed is below maxVelocityY.
				m_Player.m_RigidBody.AddForce (Vector3.up*activeTube.GetComponent<WindTube>().acceleration*50f*Time.fixedDeltaTime);
			}
		}
	}
	
	public void AddItem(GameObject item)
	{
		// Tubes entered while on an edge, on a rope or with controls disabled are never recorded.
		if (m_Player.IsOnEdge() || m_Player.IsOnRope() || m_Player.m_DisabledControls)
			return;
		
		if (itemsCount < tubes.Length) 
		{
			tubes[itemsCount] = item;
			
			itemsCount++;
		}
		ChangeTube();
	}
	
	public void RemoveItem(GameObject item)
	{
		bool removed = false;
		
		for (int i=0; i<itemsCount; i++) 
		{
			if (item == tubes[i] && !removed)
				removed = true;
			
			if (removed)
			{
				if ( i==itemsCount-1)
					tubes[i] = null;
				else
					tubes[i] = tubes[i+1];
			}
		}
		
		if (removed)
		{
			itemsCount--;
			ChangeTube();
		}
	}
	
	public bool ItemExists(GameObject item)
	{
		bool found = false;
		
		for (int i=0; i<itemsCount; i++) 
		{
			if (item == tubes[i])
			{
				found = true;
				
				break;
			}
		}
		return found;
	}
	
	void ChangeTube()
	{
		float maxAcceleration = 0f;
		int index = 0;
		
		for (int i=0; i<itemsCount; i++) 
		{
			// The strict comparison keeps the earliest of equal tubes, and if none exceeds zero,
			// index 0 is chosen.
			if (tubes[i].GetComponent<WindTube>().acceleration > maxAcceleration)
			{
				maxAcceleration = tubes[i].GetComponent<WindTube>().acceleration;
				index = i;
			}
		}
		activeTube = itemsCount>0 ? tubes[index] : null;
	}
}
