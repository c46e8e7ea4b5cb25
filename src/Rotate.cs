/*
 * Spins the object about its X, Y and Z axes, world or local by globalRotation, each at one turn
 * per timeSec component. When stopped with returnOnStop set it eases back to the rotation captured
 * in Start. Enable, Disable and Switch map onto Play and Stop.
 */
using UnityEngine;

public class Rotate : CallaNixObject
{
	public bool play = true;
	public bool returnOnStop = false;
	public bool isInDefaultPosition = false;
	public bool globalRotation = false;
	public	bool optimizeCalc = true;

	[SerializeField]
	private	Vector3		_timeSec;
			Vector3		speed;
	
			Quaternion	initRotation;
			Transform	initTransform;
			Transform	tForm;
	
	public Vector3 timeSec
	{
		get
		{
			return _timeSec;
		}
		set
		{
			_timeSec	= value;
			UpdateSpeed ();
		}
	}
	
	private void Awake ()
	{
		commandsArray = new string[5] { "Play", "Stop", "Enable", "Disable", "Switch" };

		tForm = transform;
	}

	private void Start ()
	{
		initRotation = GetInitRotation ();
		initTransform = GetInitTransform ();
		UpdateSpeed ();
	}
	
	private void Update ()
	{
		if (play)
		{
			if (globalRotation)
			{
				// A zero timeSec component leaves that axis still.
				if (timeSec.x != 0)
					tForm.RotateAround (tForm.position, Vector3.right, Time.deltaTime * speed.x);
				if (timeSec.y != 0)
					tForm.RotateAround (tForm.position, Vector3.up, Time.deltaTime * speed.y);
				if (timeSec.z != 0)
					tForm.RotateAround (tForm.position, Vector3.forward, Time.deltaTime * speed.z);
			}
			else
			{
				if (timeSec.x != 0)
					tForm.RotateAround (tForm.position, tForm.right, Time.deltaTime * speed.x);
				if (timeSec.y != 0)
					tForm.RotateAround (tForm.position, tForm.up, Time.deltaTime * speed.y);
				if (timeSec.z != 0)
					tForm.RotateAround (tForm.position, tForm.forward, Time.deltaTime * speed.z);
			}
		}
		else if (returnOnStop && !isInDefaultPosition)
		{
			// Covers a fixed fraction of the remaining angle each frame, slowing near the end;
			// within 0.2 degrees it counts as home.
			tForm.rotation = Quaternion.Lerp (tForm.rotation, initRotation, Time.deltaTime * 5);
			if (Quaternion.Angle (tForm.rotation, initRotation) < 0.2f)
				isInDefaultPosition = true;
		}
	}
	
	private void UpdateSpeed ()
	{
		// Degrees per second per axis; e.g. timeSec.y of 4 gives 90.
		speed = new Vector3 (360 / timeSec.x, 360 / timeSec.y, 360 / timeSec.z);
	}
	
	
	public void Play ()
	{ play = true; }
	
	public void Stop ()
	{ play = false; isInDefaultPosition = false; }
	
	public void Enable ()
	{ Play (); }
	
	public void Disable ()
	{ Stop (); }
	
	public void Switch ()
	{ if (play) Stop (); else Play (); }
	
	private Quaternion GetInitRotation ()
	{
		return tForm.rotation;
	}
	
	private Transform GetInitTransform ()
	{
		return tForm;
	}
	
	public void ResetRotation ()
	{
		tForm.rotation = initRotation;
	}
}
