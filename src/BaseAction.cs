using UnityEngine;

/// <summary>
/// !CAUTION! Deprecated class. Multiple instances contain this class's script. Be aware, though, some of the instances are used (probably). Be careful when removing this scripts from them, as the may contain required reference setups on the scene.
/// </summary>
public class BaseAction : CallaNixObject 
{
	void Awake() 
	{
		commandsArray = new string[]{"Execute", "Enable", "Disable"};
	}
	
	public virtual void Execute()
	{
		Debug.Log("<BaseAction : Execute ()>");
	}
	
	// Enables this game object
    public virtual void Enable()
	{
		gameObject.SetActive(true);
	}
	
	// Disable this gameobject
    public virtual void Disable()
	{
		gameObject.SetActive(false);
	}
	
	void OnDrawGizmos() 
	{
        Gizmos.color = Color.red;
		Gizmos.DrawCube ( new Vector3(transform.position.x, transform.position.y, transform.position.z) , new Vector3(0.3f, 0.3f, 0.3f));
        Gizmos.DrawWireSphere(transform.position, (transform.GetComponent<Collider>() as SphereCollider).radius);
    }
}
