/*
 * Keeps a list of hashtable records. GetData returns the list itself and can be overridden.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PlayerPositions : MonoBehaviour {
	protected List<Hashtable> playerData  = new List<Hashtable>();
	public virtual List<Hashtable> GetData() {
		return playerData;
	}
}
