/*
 * Loads the "menu" scene when this object is clicked or Return is pressed.
 */
using UnityEngine;

public class LoadMenuOnClick : MonoBehaviour 
{
	void Start () 
	{
		
	}
	
	void Update () 
	{
		if (Input.GetKeyDown(KeyCode.Return))
		{
			OnMouseDown();
		}
	}
	
	void OnMouseDown()
	{
		Application.LoadLevel("menu");
	}
}
