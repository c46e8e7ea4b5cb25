/*
 * Drives the object around an ellipse centred on its starting position, in the X–Y or Z–Y plane
 * chosen by activeAxis. Update advances degree by speed and GetNewPosition turns that angle into a
 * point. With play cleared and returnOnStop set, the object travels back to its Inspector angle
 * and snaps there. As a platform it parents the player while the player is in its trigger.
 */
using UnityEngine;

public class CircularMovement : CallaNixObject
{
	private const float TO_RAD = 0.017453292f;
	
	public enum axisEnum { X, Z };
	public 	axisEnum 	activeAxis;
	
	public	bool		returnOnStop = false;
			float		defaultDegree = 0;
	public	bool		isInDefaultPosition = false;
	
	public	float 		degree;
			float 		radian;
			float 		speed;
			
	[SerializeField]
	private bool		_play = true;
	private bool		moveForward = true;
	public 	float 		radius 		= 1;
	[SerializeField]
	private float 		_timeSec 	= 6;

	public 	float 		widthMultiplier 	= 1f;
	public 	float 		heightMultiplier 	= 1f;
    
	public	bool		isPlatform = false;
    
	public	bool		optimizeCalc = true;
	public	int 		gizmosPathSegments = 36;
	
			bool 		inEditor 	= true;
	
			Vector3 	initPosition;
			float 		xPos;
			float 		yPos;
			float 		zPos;
	
			Transform	tForm;
	
	
	public bool play
	{
		get { return _play; }
		set 
		{ 
			_play = value;
			isInDefaultPosition = false;
			float tempDegree = degree - defaultDegree;
			// Direction back to defaultDegree: -t%360 - t%360 equals -2*(t%360), so moveForward is
			// true when the lap-reduced offset is zero or negative. E.g. degree 90, default 0
			// gives -180, a backward return; degree -30 gives 60, a forward one.
			moveForward = Mathf.Sign (-tempDegree % 360 - tempDegree % 360) > 0;
		}
	}
	public float timeSec
	{
		get { return _timeSec; }
		set
		{
			_timeSec = value;
			UpdateSpeed ();
		}
	}

	
	
	private void Awake ()
	{
		commandsArray = new string[3] { "Play", "Stop", "Switch" };
		inEditor = false;
		// The angle set in the Inspector becomes the resting angle for returnOnStop.
		defaultDegree = degree;
		tForm = transform;
	}
	
	private void Start ()
	{
		// The scene position becomes the centre, then the object jumps onto the path at its
		// starting angle.
		initPosition = GetInitPosition ();
		tForm.position = GetNewPosition (degree);
		UpdateSpeed ();
	}
		
	private void Update ()
	{
		if (play)
		{
			if (!optimizeCalc)			
				UpdateSpeed ();

			degree += speed * Time.deltaTime;
			degree %= 360;
			tForm.position = GetNewPosition (degree);
		}
		else if (returnOnStop && !isInDefaultPosition)
		{
			if (!optimizeCalc)
				UpdateSpeed ();
			
			float previous = degree;

			degree += speed * Time.deltaTime * BoolToDirection (moveForward);

			// Catches passing defaultDegree in either direction this frame, so the object lands on
			// it instead of overshooting.
			if (previous <= defaultDegree && degree >= defaultDegree ||
			    previous >= defaultDegree && degree <= defaultDegree)
			{
				degree = defaultDegree;
				isInDefaultPosition = true;
			}

			degree %= 360;
			tForm.position = GetNewPosition (degree);
		}
	}
	
	private void UpdateSpeed ()
	{
		// Degrees per second; e.g. timeSec 6 gives 60, one lap in six seconds. A timeSec of 0
		// gives speed 0.
		speed = timeSec != 0 ? 360 / timeSec : 0;
	}

    void OnTriggerEnter(Collider other)
    {
        if (isPlatform && other.gameObject.tag == "Player")
        {
            other.transform.SetParent(tForm, true);
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (isPlatform && other.gameObject.tag == "Player")
        {
            other.transform.parent = null;
        }
    }
	
	public void Play ()
	{ play = true; }
	
	public void Stop ()
	{ play = false; }
	
	public void Switch ()
	{ play = !play; }
	
	private Vector3 GetInitPosition ()
	{
		return tForm.position;
	}
	
	public void UpdateInitPosition (Vector3 newPos)
	{
		initPosition = newPos;
	}
	
	private Vector3 GetNewPosition (float deg)
	{
		radian = deg * TO_RAD;
		
		if (activeAxis == axisEnum.X)
		{
			// At 0 degrees the point sits radius*widthMultiplier along the axis from the centre,
			// at 90 degrees radius*heightMultiplier below it.
			xPos = initPosition.x + (widthMultiplier == 0 ? 0 : Mathf.Cos (radian) * radius * widthMultiplier);
			yPos = initPosition.y - (heightMultiplier == 0 ? 0 : Mathf.Sin (radian) * radius * heightMultiplier);
			zPos = initPosition.z;
		}
		else
		{
			xPos = initPosition.x;
			yPos = initPosition.y - (heightMultiplier == 0 ? 0 : Mathf.Sin (radian) * radius * heightMultiplier);
			zPos = initPosition.z + (widthMultiplier == 0 ? 0 : Mathf.Cos (radian) * radius * widthMultiplier);
		}

		return new Vector3 (xPos, yPos, zPos);
	}
	
	private int BoolToDirection (bool param)
	{
		return param ? 1 : -1;
	}

	
	private void OnDrawGizmos ()
	{
		// Before Awake clears inEditor, the centre follows the transform so the gizmo tracks the
		// object while it is edited.
		if (inEditor)
		{
			tForm = transform;
			initPosition = GetInitPosition ();
		}
		
		Gizmos.color = Color.red;
		
		Gizmos.DrawLine (initPosition, GetNewPosition (0));
		
		if (gizmosPathSegments < 3)
			gizmosPathSegments = 3;
		
		float segmentDeg = 360f / gizmosPathSegments;
		Vector3 tempPos;
		
		for (int i = 0; i < gizmosPathSegments; i ++)
		{
			// The last segment joins back to angle 0, closing the drawn loop.
			tempPos = i < gizmosPathSegments - 1 ? GetNewPosition (segmentDeg * (i + 1)) : GetNewPosition (0);
			Gizmos.DrawLine (GetNewPosition (segmentDeg * i), tempPos);
		}
		
		Gizmos.color = Color.green;
		Gizmos.DrawLine (initPosition, GetNewPosition (degree));
		float sphereSize = 0.15f;
		Gizmos.DrawSphere (GetNewPosition (degree), sphereSize);
	}
}
