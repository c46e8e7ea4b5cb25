/*
 * Loads the scene named menu as soon as an object tagged Player enters this trigger.
 */
using UnityEngine;

public class loadlvl : MonoBehaviour {

	// Use this for initialization
	void Start () 
	{
	
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
	
	void OnTriggerEnter(Collider other)
    {
	   if (other.gameObject.tag == "Player")
	   {
	   Application.LoadLevel("menu");
	   }
    }
}
