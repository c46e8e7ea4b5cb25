/*
 * A trigger volume that, while enabled, zeroes the player's vertical velocity on exit and keeps
 * horizontal motion. The Enable and Disable commands switch it on and off and also activate or
 * deactivate its object.
 */
using UnityEngine;

public class TunnelTrigger : CallaNixObject
{
    /// <summary>
    /// This field hides the inherited Behaviour.enabled, so it does not switch the component
    /// itself; Start uses it to activate or deactivate the object.
    /// </summary>
    public bool enabled = false;
    public GameObject player; 	

    void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawWireCube(transform.position, this.transform.GetComponent<Collider>().bounds.size);

        Gizmos.color = Color.red;
        // The collider is cast to BoxCollider, so the gizmo needs a box collider; the line spans
        // its unscaled height.
        Gizmos.DrawLine(new Vector3(transform.position.x, 
                                    transform.position.y-((BoxCollider)this.transform.GetComponent<Collider>()).size.y/2, 
                                    transform.position.z), 
                        new Vector3(transform.position.x, 
                                    transform.position.y+((BoxCollider)this.transform.GetComponent<Collider>()).size.y/2, 
                                    transform.position.z));
    }

    void Awake()
    {
        commandsArray = new string[]{"Enable","Disable"};
    }

	void Start () 
    {
        gameObject.SetActive(enabled);
	}

    void Update()
    {
	
	}

    void OnTriggerEnter(Collider other)
    {
        if(other.gameObject.tag == "Player" && enabled == true)
        {
        }
    }

    void OnTriggerExit(Collider other)
    {
        if(other.gameObject.tag == "Player" && enabled == true)
        {
            other.GetComponent<Rigidbody>().velocity = new Vector3(other.GetComponent<Rigidbody>().velocity.x,0,other.GetComponent<Rigidbody>().velocity.z);
        }
    }

    public void Enable()
    {
        enabled = true;
        this.gameObject.SetActive(true);
    }

    public void Disable()
    {
        enabled = false;
        this.gameObject.SetActive(false);
    }
}
