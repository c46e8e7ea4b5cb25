/*
 * Plays the allcams animation clip when the object starts.
 */
using UnityEngine;

public class play : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
		GetComponent<Animation>().Play("allcams");
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
