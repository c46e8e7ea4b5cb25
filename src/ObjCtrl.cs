/*
 * Shows or hides all child renderers to match visible each frame, and destroys the object once
 * destroy is set.
 */
using UnityEngine;

public class ObjCtrl : MonoBehaviour
{
    public bool destroy;
	public bool visible = true;
	private bool objIsVisible;
	
	private void Start ()
	{
		// Starting from the opposite value forces the first Show call to apply the renderer state.
		objIsVisible = !visible;
		Show (visible);

        if (destroy)
            Destroy(gameObject);

	}
	
	private void Update ()
	{
		Show (visible);
        if (destroy)
        {
            Debug.Log("destroy");

            Destroy(gameObject);
        }
    }

	public void Show (bool param)
	{
		if (objIsVisible != param)
		{
			if (!param)
			{
				Debug.Log ("hide");
			}

			Renderer[] rs = GetComponentsInChildren <Renderer> ();
			foreach (Renderer r in rs)
			{
				r.enabled = param;
			}
			objIsVisible = param;
		}
	}
}
