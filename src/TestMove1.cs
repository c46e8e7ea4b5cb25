/*
 * Moves the object along a path around its starting position: with activeAxis X a Lissajous figure
 * in the X–Y plane with frequencies a and b, with Z a circle in the Z–Y plane. Update advances
 * degree by speed, GetNewPosition turns it into a point, and OnDrawGizmos draws one full period.
 */
using UnityEngine;

public class TestMove1 : CallaNixObject
{
	private const float TO_RAD = 0.017453292f;
	
	public enum axisEnum { X, Z };
	public 	axisEnum 	activeAxis;
	
	public	float 		degree;
			float 		radian;
			float 		speed;
			
			public bool 		play = true;
			public int			a	= 2;
			public int			b	= 3;
			public 	float 		radius 		= 1;
	[SerializeField]
	private float 		_timeSec 	= 6;

	public 	float 		widthMultiplier 	= 1f;
	public 	float 		heightMultiplier 	= 1f;
    
	public	bool		optimizeCalc = true;
	public	int 		gizmosPathSegments = 36;
	
			bool 		inEditor 	= true;
	
			Vector3 	initPosition;
			float 		xPos;
			float 		yPos;
			float 		zPos;
	
	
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
		commandsArray = new string[2] { "Play", "Stop" };
		inEditor = false;
	}
	
	private void Start ()
	{
		initPosition = GetInitPosition ();
		transform.position = GetNewPosition (degree);
		UpdateSpeed ();
	}
		
	private void Update ()
	{
		if (play)
		{
			if (!optimizeCalc)			
				UpdateSpeed ();

			degree += speed * Time.deltaTime;
			transform.position = GetNewPosition (degree);
		}
	}
	
	private void UpdateSpeed ()
	{
		// For X, 360/π degrees per timeSec advance radian*π by 2π, so with integer a and b the
		// figure repeats every timeSec seconds; for Z it is one 360-degree lap per timeSec.
		speed = timeSec != 0 ? (activeAxis == axisEnum.X ? 360f / Mathf.PI : 360f) / timeSec : 0;
	}
	
	
	public void Play ()
	{ play = true; }
	
	public void Stop ()
	{ play = false; }
	

	
	private Vector3 GetInitPosition ()
	{
		return transform.position;
	}

	private Vector3 GetNewPosition (float deg)
	{
		radian = deg * TO_RAD;
		
		if (activeAxis == axisEnum.X)
		{
			// Per period x completes a cycles and y completes b cycles.
			xPos = initPosition.x - Mathf.Sin (radian * a * Mathf.PI) * radius * widthMultiplier;
			yPos = initPosition.y - Mathf.Cos (radian * b * Mathf.PI) * radius * heightMultiplier;
			zPos = initPosition.z;
		}
		else
		{
			xPos = initPosition.x;
			yPos = initPosition.y - Mathf.Sin (radian) * radius * heightMultiplier;
			zPos = initPosition.z + Mathf.Cos (radian) * radius * widthMultiplier;
		}

		return new Vector3 (xPos, yPos, zPos);
	}
	
		
	private void OnDrawGizmos ()
	{
		if (inEditor)
		{
			initPosition = GetInitPosition ();
		}
		
		Gizmos.color = Color.red;
		
		Gizmos.DrawLine (initPosition, GetNewPosition (0));
		
		if (gizmosPathSegments < 3)
			gizmosPathSegments = 3;
		
		// Spans the same period as UpdateSpeed, so the drawn loop covers one full figure before
		// closing at angle 0.
		float segmentDeg = (activeAxis == axisEnum.X ? 360f / Mathf.PI : 360f) / gizmosPathSegments;
		Vector3 tempPos;
		
		for (int i = 0; i < gizmosPathSegments; i ++)
		{
			tempPos = i < gizmosPathSegments - 1 ? GetNewPosition (segmentDeg * (i + 1)) : GetNewPosition (0);
			Gizmos.DrawLine (GetNewPosition (segmentDeg * i), tempPos);
		}
		
		Gizmos.color = Color.green;
		Gizmos.DrawLine (initPosition, GetNewPosition (degree));
		float sphereSize = 0.15f;
		Gizmos.DrawSphere (GetNewPosition (degree), sphereSize);
	}
}
