/*
 * Scrolls the material's textures over time while play is on, moving the main texture vertically
 * and the bump map at another rate.
 */
using UnityEngine;

public class UVScroll : CallaNixObject
{
	public bool 	play = true;
	public float 	timer;
	public float 	speed = 0.1f;

	
	private void Awake ()
	{
		commandsArray = new string[3] { "Enable", "Disable", "Switch" };
	}
	
	private void Start ()
	{}
	
	private void Update ()
	{
		if (play)
		{
			// E.g. speed 0.1 after ten seconds gives offset 1: bump map shifted -1/7 on x and 1 on
			// y, main texture 1 on both.
			float offset = speed * timer;

			if (GetComponent<Renderer>().material.HasProperty ("_BumpMap"))
				GetComponent<Renderer>().material.SetTextureOffset ("_BumpMap", new Vector2 (offset / -7, offset));

			if (GetComponent<Renderer>().material.HasProperty ("_MainTex"))
				GetComponent<Renderer>().material.SetTextureOffset ("_MainTex", new Vector2 (1, offset));

			// Time only accrues while playing, so Disable pauses the scroll where it is.
			timer += Time.deltaTime;
		}
	}
	
	
	public void Enable ()
	{ play = true; }
	
	public void Disable ()
	{ play = false; }
	
	public void Switch ()
	{ play = !play; }
}
