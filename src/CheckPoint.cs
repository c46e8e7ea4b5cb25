/*
 * Each frame, while enabled, turns this object around Z so it points from the registered player
 * toward the target. It also stores the offset and the distance between them, and SetCheckPoint
 * changes the target.
 */
using UnityEngine;

public class CheckPoint : MonoBehaviour {
	public GameObject target;
	public GameObject guide;
	public bool showGuide = false;
	[SerializeField]private bool _enabled = true;
	public bool enabled {
		get { return _enabled; }
		set { _enabled = value ; }
	}	

	public float angle;
	public float distance;
	public Vector3 diff;
	GameObject settings;
	GameObject player;


	bool positiveDirection;
	int dir;
	string moveAxis;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (!enabled) {
			return;
		}		
		player = Registry.player;
		if (player && target) {
			diff = target.transform.position - player.transform.position;
			
			// Angle from the vertical axis: a diff of (0,5,0) gives 0°, and (5,0,0) with moveAxis
			// "X" gives 90°. Any other moveAxis value uses z.
			angle = Mathf.Atan2 (moveAxis == "X" ? diff.x : diff.z, diff.y) * Mathf.Rad2Deg;
			distance = Vector3.Distance(player.transform.position, target.transform.position);
			// When positiveDirection is false, BoolToDirection returns -1, so the Z rotation
			// becomes +angle.
			transform.eulerAngles = new Vector3(transform.eulerAngles.x, transform.eulerAngles.y, -angle * BoolToDirection(positiveDirection));
		}
	}
	public void SetCheckPoint(GameObject newTarget) {
		target = newTarget;
	}
	int BoolToDirection(bool param) {
		return param ? 1 : -1;
	}
	int BoolToInt(bool param) {
		return param ? 1 : 0;
	}
}
