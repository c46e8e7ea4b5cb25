/*
 * Makes an object collectable: when a Player-tagged collider with an Inventory enters its trigger,
 * the object joins that inventory and remembers its first picker. It can also send the command
 * named by pickUpCommand to pickUpTarget. Use and Remove later take it back out through the
 * remembered player: Use returns it to its starting parent and moves it onto dependTarget, and
 * Remove destroys it.
 */
using UnityEngine;

public class InventoryItem : CallaNixObject {
	
	public enum commEnum {None, Enable, Disable, Play, Stop, Open, Close, ZoomIn, ZoomOut, Switch, Use, Remove, Sound, Activate, Deactivate, ZoomTo, Kill, Execute, Move };
	
	public GameObject pickUpTarget;
	public commEnum pickUpCommand = commEnum.None;
	
	GameObject player = null;
	
	Transform startParent = null;
	
	// Use this for initialization
	void Start () {
		commandsArray = new string[2];
		commandsArray[0] = "Use";
		commandsArray[1] = "Remove";
		startParent = transform.parent;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.gameObject.tag == "Player")
		{
			if (col.gameObject.GetComponent<Inventory>())
			{
				// Checked before AddItem, because AddItem reparents the item to the inventory and
				// the original MovableObj parent could no longer be reached.
				if (transform.parent && transform.parent.gameObject.GetComponent<MovableObj>())
				{
					transform.parent.gameObject.GetComponent<MovableObj>().Disable();
				}
				col.gameObject.GetComponent<Inventory>().AddItem(this.gameObject);
				Transform attention = transform.FindChild("attention");
				if (attention)
				{
					attention.gameObject.SetActive(false);
				}
				if (!player)
				{
					player = col.gameObject;
				}
				if (pickUpTarget != null && pickUpCommand != commEnum.None)
				{
					// The enum member's name, such as "Open", is the command string passed on.
					pickUpTarget.GetComponent<CallaNixObject>().ExecuteCommand(pickUpCommand.ToString());
				}
			}
			else
			{
				Debug.LogWarning("Player has no 'Inventory' component");
			}
		}
	}
	
	public void Use()
	{
		Drop();
		if (dependTarget)
		{
			transform.position = dependTarget.transform.position;
		}
	}
	
	public void Remove()
	{
		RemoveFromInventory();
		Destroy(gameObject, 0.0f);
	}
	
	void Drop()
	{
		RemoveFromInventory();
		transform.parent = startParent;
	}
	
	void RemoveFromInventory()
	{
		if (player)
		{
			player.GetComponent<Inventory>().RemoveItem(this.gameObject);
		}
		else
		{
			Debug.LogWarning("Player not declared in " + gameObject.name);
		}
	}
}
