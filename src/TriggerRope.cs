/*
 * Animates a rope of bones that a character can grab by entering this trigger. While the character
 * holds on, Swing is called with a direction that tilts each bone 18 degrees per unit on each axis
 * and records that tilt as an amplitude. After ReleaseRope, a coroutine keeps calling Swing with
 * no direction, so the rope swings on a cosine whose amplitude shrinks until it reaches zero.
 */
using UnityEngine;
using System.Collections;

public class TriggerRope : MonoBehaviour
{
	private Vector3 m_LastDir;
	private float m_Timer;
	public float m_Amplitude;
    public Transform[] m_Bones;
    public Transform m_GrapPoint;

    void OnTriggerEnter(Collider c)
	{
		CustomCharacterController character = c.GetComponent<CustomCharacterController>();
		if(character == null)
			return;
        // A character already on a rope is ignored, and the release swing is stopped only if the
        // grab actually succeeded.
        if(character.IsOnRope())
            return;
        character.GrabRope(m_GrapPoint, this);
        if(character.IsOnRope())
            StopAllCoroutines();

    }
	
	IEnumerator ReleaseRopeCoroutine(Vector3 dir)
	{
		m_LastDir = dir;
        // The loop ends when the amplitude reaches exactly zero, which the clamp in Swing makes
        // sure happens.
        while(m_Amplitude != 0)
        {
            Swing(Vector3.zero, 0);
            yield return null;
        } 
    }
	
	public void ReleaseRope(Vector3 dir)
	{
		StopAllCoroutines();
		StartCoroutine(ReleaseRopeCoroutine(dir));
	}
	
	public void Swing(Vector3 dir, float input)
	{
        for(int i = 0; i < m_Bones.Length; i++)
        {
            Quaternion _targetDir = Quaternion.identity;
            if (dir.magnitude  > 0)
            {
                _targetDir = Quaternion.Euler(18 * dir.z, 0,18 * dir.x);
                // Euler angles come back in the 0 to 360 range, so a tilt of -9 reads as 351;
                // subtracting 360 and taking the absolute value gives 9, and the amplitude becomes
                // 9/18 = 0.5.
                float _max = Mathf.Max(Mathf.Abs(_targetDir.eulerAngles.x),Mathf.Abs(_targetDir.eulerAngles.z));
                if (_max > 180)
                {
                    Debug.Log("max");
                    _max = Mathf.Abs(_max - 360);    
                }
                m_Amplitude = _max/18;
                m_Timer = Time.time;
                m_LastDir = dir;
            }
		    else
		    {
				//swing rope by itself
                if (i == 0)
                    m_Amplitude -= Time.deltaTime/10;
                m_Amplitude = Mathf.Clamp(m_Amplitude, 0, m_Amplitude);
                // A time factor of 5 gives a period of about 1.26 seconds, with a peak angle of
                // amplitude times 18 degrees.
                float angle = Mathf.Cos((Time.time - m_Timer) *5) * m_Amplitude * 18;
                _targetDir  = Quaternion.Euler(angle * m_LastDir.z, 0, angle * m_LastDir.x);
		    }

            // Each bone turns toward its target by at most 65 degrees per second.
            m_Bones[i].transform.localRotation = Quaternion.RotateTowards(m_Bones[i].transform.localRotation, _targetDir,Time.deltaTime * 65);    
        }
       
	}
}
