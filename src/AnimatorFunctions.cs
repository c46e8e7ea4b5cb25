/*
 * Writes an integer argument into the JumpLeg float parameter of this object's Animator.
 */
using UnityEngine;

public class AnimatorFunctions : MonoBehaviour
{
	public Animator m_Animator;

	void Start()
	{
		m_Animator = GetComponent<Animator>();
	}


	void LegEvent(int leg)
	{
		m_Animator.SetFloat ("JumpLeg", leg);
	}


}
