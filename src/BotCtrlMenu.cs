/*
 * Drives a character's Animator from physics and triggers: each FixedUpdate casts a ray down to
 * track whether it stands on ground and copies m_IsRunning into the "Run" parameter. Trigger
 * colliders named Trick01, Trick02 or Jump fire the animation trigger of the same name. Awake
 * builds the layer mask before the first physics step uses it.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Animator))]
[RequireComponent(typeof(CapsuleCollider))]
public class BotCtrlMenu : CallaNixObject 
{
	public Animator animator;
	private RaycastHit hit;
	public bool m_IsRunning = false;
	public float angle = -90.0f;
	public float lastangle = -90.0f;
	private Vector3 origin;
	public float AnimSpeed = 1.2f;
	private bool isOnGround = false;
	private int finalMask;
	
	private void Awake()
	{
		SetFinalMask();
	}

	private void Start () 
	{
		animator = GetComponent<Animator>();
		// Playback rate comes from AnimSpeed, so 1.2 plays clips 20% faster; layer 1, if present,
		// gets full weight.
		animator.speed = AnimSpeed;
		if (animator.layerCount > 1)
			animator.SetLayerWeight (1, 1f);
	}

	private void FixedUpdate () 
	{
		origin = transform.position + Vector3.up*0.5f;
		if (Physics.Raycast(origin, -Vector3.up, out hit, 10.0f, finalMask))
        {
            // The ray starts 0.5 above the pivot, so a hit under 0.7 means ground within 0.2 below
            // the pivot.
            if (hit.distance < 0.7f && !isOnGround)
            {
                isOnGround = true;
            }
            else if (hit.distance >= 0.7f && isOnGround)
            {
                isOnGround = false;
            }
        }
        else
        {
            isOnGround = false;
        }

		animator.SetBool("Run", m_IsRunning);
	}

	private void LegEvent(int legId) { }

	private void OnTriggerEnter(Collider c)
	{
		switch(c.name)
		{
			case "Trick01":
				animator.SetTrigger("Trick01");
				break;
			case "Trick02":
				animator.SetTrigger("Trick02");
				break;
			case "Jump":
				animator.SetTrigger("Jump");
				break;
		}
	}

	private void SetFinalMask() 
	{
        int ignoreLayer = 2;
        int thisGameObjectLayer = 14;
        int thisGameObjectMask = 1 << thisGameObjectLayer;

        int ignoreMask = 1 << ignoreLayer;
        // Excludes layers 2 and 14: 1<<2 is 4, 1<<14 is 16384, and ~16388 keeps every other layer.
        finalMask = ~(ignoreMask | thisGameObjectMask);
    }
}
