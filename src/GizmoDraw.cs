/*
 * Editor marker: a small cyan cube plus a wire box sized by local scale.
 */
using UnityEngine;
 
public class GizmoDraw : MonoBehaviour
{
    void OnDrawGizmos()
    {
        Gizmos.color = Color.cyan;
        Gizmos.DrawCube(transform.position, Vector3.one * 0.1f);
        Gizmos.DrawWireCube(transform.position, transform.localScale);
    }
}
