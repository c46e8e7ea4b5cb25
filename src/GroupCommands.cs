/*
 * Relays any command it receives to the CallaNixObject on each non-null entry of targets, in array
 * order, passing dependT along. A target is skipped when its index appears in
 * checkIfTargetObtainedByPlayer and the checkTargets entry at that same position is parented to
 * the player.
 */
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
			if (target)
			{
				if(checkIfTargetObtainedByPlayer.Length > 0){
					// The two arrays are parallel: for example, checkIfTargetObtainedByPlayer {2},
					// with checkTargets[0] held by the player, skips targets[2].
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
			float sphereSize = 0.15f;
			Gizmos.color = Color.white;
			foreach (GameObject target in targets)
			{
				if (target)
				{
					Gizmos.DrawLine(base.transform.position, target.transform.position);
					Gizmos.DrawSphere(target.transform.position, sphereSize);
				}
			}
		}
	}
}
