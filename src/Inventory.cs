/*
 * Holds up to three picked-up objects as children stacked above this object, halving each one's
 * scale on pickup and doubling it again on removal. AddItem and RemoveItem keep the filled slots
 * packed at the front of inventoryItems, with itemsCount marking how many are used.
 * ChangePositions re-stacks them after a removal.
 */
using UnityEngine;

public class Inventory : MonoBehaviour {
	
	const int MAX_ITEMS = 3;
	public GameObject[] inventoryItems = new GameObject[MAX_ITEMS];
	
	int itemsCount = 0;
	
	void Start () {
		
	}

	public void AddItem(GameObject item)
	{
		// A full inventory ignores the item, with no sound or other feedback.
		if(itemsCount < inventoryItems.Length)
		{
			inventoryItems[itemsCount] = item;
			itemsCount++;
			
			item.transform.parent = transform;
			// Stacked by slot number: the first item sits at y 1.75, the second at 2.5 and the
			// third at 3.25.
			item.transform.localPosition = new Vector3(0, 1+0.75f*itemsCount, 0);
			item.transform.localScale = new Vector3(item.transform.localScale.x/2, item.transform.localScale.y/2, item.transform.localScale.z/2);
			if (item.gameObject.GetComponent<Rotate>())
			{
				item.gameObject.GetComponent<Rotate>().ExecuteCommand("Stop");
				item.gameObject.GetComponent<Rotate>().ResetRotation();
			}

			if (item.gameObject.tag == "Key")
			{
				SoundPlayer.m_Instance.PlaySound(SoundTypes.PickUpKey);
			}
			else
			{
				SoundPlayer.m_Instance.PlaySound(SoundTypes.PickUpCard);
			}
		}
	}
	
	public void RemoveItem(GameObject item)
	{
		bool found = false;
		
		// From the matched slot on, each entry takes its successor and the last used slot is
		// cleared, so removing A from [A, B, C] leaves [B, C, null].
		for (int i = 0; i < itemsCount; i++)
		{
			if (item == inventoryItems[i] && found == false)
			{
				found = true;
			}
			if (found)
			{
				if (i == (itemsCount-1))
				{
					inventoryItems[i] = null;
				}
				else
				{
					inventoryItems[i] = inventoryItems[i+1];
				}
			}
		}
		
		if (found)
		{
			itemsCount--;
			ChangePositions();	
			
			// The parent is left unchanged here; InventoryItem.Drop resets it.
			item.transform.localScale = new Vector3(item.transform.localScale.x*2, item.transform.localScale.y*2, item.transform.localScale.z*2);
			
			if (item.gameObject.GetComponent<Rotate>())
			{
				item.gameObject.GetComponent<Rotate>().ExecuteCommand("Play");
			}
			Transform attention = item.transform.FindChild("attention");
			if (attention)
			{
				attention.gameObject.SetActive(true);
			}
		}
	}
	
	public bool ItemExists(GameObject item)
	{
		bool exists = false;
		
		for (int i = 0; i < itemsCount; i++)
		{
			if (item == inventoryItems[i])
			{
				exists = true;
				break;
			}
		}
		
		return exists;
	}
	
	void ChangePositions()
	{
		for (int i = 0; i < itemsCount; i++)
		{
			if (inventoryItems[i])
			{
				inventoryItems[i].transform.localPosition = new Vector3(0, 1+0.75f*(i+1), 0);
			}
		}
	}
}
