/*
 * Mirrors trigger contact into Animator bools by exact object name: JumpTrigger drives JumpDown
 * and GrabTrigger drives Grab. Each bool is true on enter and false on exit.
 */
using UnityEngine;

public class AnimTriggers : MonoBehaviour {
	Animator animator;
	// Use this for initialization
	void Start () {
	animator = GetComponent<Animator>();
	}
	
	void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name=="JumpTrigger")
			animator.SetBool("JumpDown",true);
		if(col.gameObject.name=="GrabTrigger")
			animator.SetBool("Grab",true);
	}
	void OnTriggerExit(Collider col)
	{
		if(col.gameObject.name=="JumpTrigger")
			animator.SetBool("JumpDown",false);
		if(col.gameObject.name=="GrabTrigger")
			animator.SetBool("Grab",false);
	}
}
