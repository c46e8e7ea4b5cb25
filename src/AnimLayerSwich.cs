using UnityEngine;

/// <summary>
/// !CAUTION! Deprecated class. Multiple instances contain this class's script. Be aware, though, some of the instances are used (probably). Be careful when removing this scripts from them, as the may contain required reference setups on the scene.
/// </summary>
public class AnimLayerSwich : MonoBehaviour {
	private float m_TalkingTarget;
	public  bool m_isTalking = true;

	private Animator m_Animator;
	
	public float emotion;


// Use this for initialization
void Start () {
	m_Animator = GetComponent<Animator>();
}

// Update is called once per frame
void Update () {

	m_TalkingTarget = Mathf.MoveTowards(m_TalkingTarget, (m_isTalking ? 1 : 0), Time.deltaTime * 2.0f);
	
	if(m_Animator.layerCount >= 2)
		m_Animator.SetLayerWeight(1, m_TalkingTarget);
		
		if(m_Animator.layerCount >= 3)
		m_Animator.SetLayerWeight(2, emotion);
}
}
