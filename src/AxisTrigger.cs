/*
 * Realigns whatever enters this trigger to a new movement axis. A CustomCharacterController is
 * turned 90 degrees toward transform.forward or a side direction, chosen by toRight and the sign
 * of its last input. Any other object is sent ChangeAxisToRight0 or ChangeAxisToLeft0 with this
 * trigger's x,z position, and this trigger then becomes Registry.activeAxis.
 */
using UnityEngine;
///<summary>
///A trigger that redefines the axis for player movements
///</summary>
public class AxisTrigger : MonoBehaviour 
{
	public bool toRight = true;
    /// <summary>
    /// Editor view: a green box of the collider bounds, plus red 4-unit lines along forward and
    /// along right (or left when toRight is false).
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawWireCube(transform.position, transform.GetComponent<Collider>().bounds.size);
        Gizmos.color = Color.red;
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * 4.0f);
        Gizmos.DrawLine(transform.position, transform.position + (toRight ? transform.right : transform.right * -1f) * 4.0f);
    }
    void OnTriggerEnter(Collider other)
    {

        CustomCharacterController character = other.GetComponent<CustomCharacterController>();
        
        if (character != null)
        {
                if (toRight)
                {
                    // A dot below 0.1 means the character's forward is perpendicular to the target
                    // direction, so it turns onto it. For example, with positive last input the
                    // target is transform.forward; a character facing transform.right gives dot 0
                    // and turns by 90. A dot above 0.9 means it already faces that way, so it is
                    // turned onto the other direction with the last argument true.
                    if (Mathf.Abs(Vector3.Dot(character.m_LastInput > 0 ? transform.forward : transform.right * -1f, character.m_ForwardDirecion)) < 0.1f)
                    {
                        character.RotatePlayer(character.m_LastInput > 0 ? transform.forward : transform.right * -1f, (character.GetLastInput() > 0 ? 90 : -90), false);
                    }
                    else if(Vector3.Dot(character.m_LastInput > 0 ? transform.forward : transform.right * -1f, character.m_ForwardDirecion) > 0.9f)
                    {
                        character.RotatePlayer(character.m_LastInput < 0 ? transform.forward * -1f : transform.right, (character.GetLastInput() < 0 ? 90 : -90), true);
                    }
                }
                else
                {
                    if (Mathf.Abs(Vector3.Dot(character.m_LastInput > 0 ? transform.forward : transform.right , character.m_ForwardDirecion)) < 0.1f)
                    {
                        character.RotatePlayer(character.m_LastInput > 0 ? transform.forward : transform.right, (character.GetLastInput() > 0 ? -90 : 90), false);
                    }
                    else if (Vector3.Dot(character.m_LastInput > 0 ? transform.forward : transform.right , character.m_ForwardDirecion) > 0.9f)
                    {
                        character.RotatePlayer(character.m_LastInput < 0 ? transform.forward * -1f : transform.right * -1f, (character.GetLastInput() < 0 ? -90 : 90), true);
                    }
                }
		}
		else
		{
			// SendMessage carries a single argument, so x and z are packed into one two-element
			// array.
			float[] axisArray = new float[2];
			axisArray[0] = transform.position.x;
			axisArray[1] = transform.position.z;
			
			if (toRight)
			{
				other.transform.SendMessage("ChangeAxisToRight0",axisArray,SendMessageOptions.DontRequireReceiver);
			}
			else
			{
				other.transform.SendMessage("ChangeAxisToLeft0",axisArray,SendMessageOptions.DontRequireReceiver);
			}
			
			// Any previously active axis is passed to Registry.returnActiveAxis before this
			// trigger replaces it.
			if (Registry.activeAxis)
			{
				Registry.returnActiveAxis();
			}
			
			Registry.activeAxis = this;	
		}
		
		
    }
}
