/*
 * Turns this object every frame to face the same way as the camera, sharing its up direction.
 */
using UnityEngine;

public class face : MonoBehaviour
{
public Camera m_Camera;
	void Update()
	{
		if (m_Camera)
			transform.LookAt (
			transform.position + m_Camera.transform.rotation * Vector3.back,
            m_Camera.transform.rotation * Vector3.up);
	}
}
