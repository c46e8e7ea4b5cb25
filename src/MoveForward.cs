using UnityEngine;

public class MoveForward : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        gameObject.transform.position += transform.forward * Time.deltaTime * 3;
    }
}
