/*
 * Eases the object toward a point set height above and distance behind or ahead of the target, in
 * the target's local space.
 */
using UnityEngine;

public class SmoothFollow2 : MonoBehaviour
{
    public Transform target;
    public float distance = 3.0f;
    public float height = 3.0f;
    public float damping = 5.0f;

    public bool followBehind = true;

    void Update()
    {
         Vector3 wantedPosition;
         if (followBehind)
                wantedPosition = target.TransformPoint(0, height, -distance);
         else
             wantedPosition = target.TransformPoint(0, height, distance);

        // The factor is deltaTime times damping: at 60 fps and damping 5, about 0.08 of the gap
        // closes each frame.
        transform.position = Vector3.Lerp(transform.position, wantedPosition, (Time.deltaTime * damping));
    }

}
