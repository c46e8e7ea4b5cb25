using UnityEngine;

public class GroupCommands : CallaNixObject
{
	public GameObject[] targets = new GameObject[3];
	public int[] checkIfTargetObtainedByPlayer;
	public Transform[] checkTargets;
	public bool dependencyGizmos = true;

	public override void ExecuteCommand(string command, GameObject dependT = null)
	{
		for (int i = 0; i < targets.Length; i++)
		{
			GameObject target = targets[i];
			if ((bool)target)
			{
				if(checkIfTargetObtainedByPlayer.Length > 0){
					int index = System.Array.IndexOf(checkIfTargetObtainedByPlayer, i);
					if(index >= 0 && checkTargets[index].transform.parent == Registry.player.transform){
						continue;
					}
				}

				target.GetComponent<CallaNixObject>().ExecuteCommand(command, dependT);
			}
		}
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawCube(new Vector3(base.transform.position.x, base.transform.position.y - 0.15f, base.transform.position.z), new Vector3(0.3f, 0.3f, 0.3f));
		Gizmos.DrawWireSphere(this.transform.position, (GetComponent<Collider>() as SphereCollider).radius );
		
		if (dependencyGizmos)
		{
			float num = 0.15f;
			Gizmos.color = Color.white;
			GameObject[] array = targets;
			foreach (GameObject gameObject in array)
			{
				if ((bool)gameObject)
				{
					Gizmos.DrawLine(base.transform.position, gameObject.transform.position);
					Gizmos.DrawSphere(gameObject.transform.position, num);
				}
			}
		}
	}
}
