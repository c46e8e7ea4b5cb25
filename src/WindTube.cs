/*
 * Registers this trigger volume with the player's WindTubesActivator while the player is inside it
 * and the tube is on. The activator then lifts the player using this tube's acceleration and
 * maxVelocityY. The enabled property and the Enable, Disable and Switch commands keep that
 * registration in step with the on/off state, even while the player stays inside.
 */
using UnityEngine;

public class WindTube : CallaNixObject
{
	public GameObject player;
	public bool isInTrigger = false;
	
	[SerializeField] private bool _enabled = true;
	public bool enabled
	{
		get { return _enabled; }
		
		set
		{
			_enabled = value; 
			
			if (_enabled && isInTrigger && !player.GetComponent<WindTubesActivator>().ItemExists(this.gameObject))
				player.GetComponent<WindTubesActivator>().AddItem(this.gameObject);
			
			if (!_enabled && isInTrigger)
				player.GetComponent<WindTubesActivator>().RemoveItem(this.gameObject);
		}
	}
	
	
	public float acceleration = 120;
	public float maxVelocityY = 10f;
	
	// Use this for initialization
	void Awake()
	{
		// These names match the three public command methods below.
		commandsArray = new string[3] {"Enable","Disable", "Switch"};
	}
	
	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	}
		
	void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			
			isInTrigger = true;
			player = other.gameObject;
			
			// A disabled tube still records the player, so a later Enable can register it.
			if (enabled)
				player.GetComponent<WindTubesActivator>().AddItem(this.gameObject);
		}
	}
	
	void OnTriggerExit(Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			isInTrigger = false;
			
			// Removal runs even when the tube is disabled, because RemoveItem ignores a tube it
			// does not hold.
			player.GetComponent<WindTubesActivator>().RemoveItem(this.gameObject);
			player = null;
		}
	}
	
	public void Enable()
	{
		enabled = true;
		
	}
	
	public void Disable()
	{
		enabled = false;
	}
	
	public void Switch()
	{
		enabled = !enabled;
	}

	void OnDrawGizmos()
	{
		// The cube is green when the tube is enabled and yellow when it is off. The red lines
		// cross the centre along the BoxCollider size, so the collider must be a BoxCollider.
		Gizmos.color =  enabled ? Color.green : Color.yellow;
		Gizmos.DrawCube(new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z), new Vector3(0.3f, 0.3f, 0.3f));

		Gizmos.DrawWireCube(this.transform.position, this.transform.GetComponent<Collider>().bounds.size);
		Gizmos.color = Color.red;
		
		Gizmos.DrawLine (new Vector3(this.transform.position.x-((BoxCollider)this.transform.GetComponent<Collider>()).size.x/2, this.transform.position.y, this.transform.position.z), new Vector3(this.transform.position.x+((BoxCollider)this.transform.GetComponent<Collider>()).size.x/2, this.transform.position.y, this.transform.position.z));
		Gizmos.DrawLine (new Vector3(this.transform.position.x, this.transform.position.y-((BoxCollider)this.transform.GetComponent<Collider>()).size.y/2, this.transform.position.z), new Vector3(this.transform.position.x, this.transform.position.y+((BoxCollider)this.transform.GetComponent<Collider>()).size.y/2, this.transform.position.z));
		Gizmos.DrawLine (new Vector3(this.transform.position.x, this.transform.position.y,	this.transform.position.z-((BoxCollider)this.transform.GetComponent<Collider>()).size.z/2), new Vector3(this.transform.position.x, this.transform.position.y, this.transform.position.z+((BoxCollider)this.transform.GetComponent<Collider>()).size.z/2));
	}
}
