/*
 * Keeps ten optional cameras enabled or disabled to match ten serialized flags. Cameras 0 to 3, 7
 * and 8 pair with _camN, camera_4 with _kay, camera_5 with _oscaras, camera_6 with _sara and
 * camera_9 with _pukumuku. Start applies the flags once and Update reapplies them every frame. A
 * flag toggled in the Inspector at run time therefore takes effect on the next frame, and any
 * other change to these cameras' enabled state is overwritten.
 */
using UnityEngine;
public class ChangeCamera : MonoBehaviour {
	public Camera camera_0;
	public Camera camera_1;
	public Camera camera_2;
	public Camera camera_3;
	public Camera camera_4;
	public Camera camera_5;
	public Camera camera_6;
	public Camera camera_7;
	public Camera camera_8;
    public Camera camera_9;
	/// <summary>
	/// All flags default to false, so an assigned camera stays disabled unless its flag is set.
	/// </summary>
	[SerializeField] private bool _cam0 = false;
	[SerializeField] private bool _cam1 = false;
	[SerializeField] private bool _cam2 = false;
	[SerializeField] private bool _cam3 = false;
	[SerializeField] private bool _kay = false;
	[SerializeField] private bool _oscaras = false;
	[SerializeField] private bool _sara = false;
	[SerializeField] private bool _cam7 = false;
	[SerializeField] private bool _cam8 = false;
    [SerializeField] private bool _pukumuku = false;

	/// <summary>
	/// Unassigned camera slots are skipped, so any subset of the ten may be left empty.
	/// </summary>
	private void ActivateCamera(Camera c, bool value)
	{
		if (c!=null)
		{
			c.enabled=value;
		}
	}
	// Use this for initialization
	void Start()
	{
		ActivateCamera(camera_0, _cam0);
		ActivateCamera (camera_1, _cam1);
		ActivateCamera (camera_2, _cam2);
		ActivateCamera (camera_3, _cam3);
		ActivateCamera (camera_4, _kay);
		ActivateCamera (camera_5, _oscaras);
		ActivateCamera (camera_6, _sara);
		ActivateCamera (camera_7, _cam7);
		ActivateCamera (camera_8, _cam8);
        ActivateCamera(camera_9, _pukumuku);
	}


	// Update is called once per frame
	void Update () {
		ActivateCamera(camera_0, _cam0);
		ActivateCamera (camera_1, _cam1);
		ActivateCamera (camera_2, _cam2);
		ActivateCamera (camera_3, _cam3);
		ActivateCamera (camera_4, _kay);
		ActivateCamera (camera_5, _oscaras);
		ActivateCamera (camera_6, _sara);
		ActivateCamera (camera_7, _cam7);
		ActivateCamera (camera_8, _cam8);
        ActivateCamera(camera_9, _pukumuku);
	}
}
