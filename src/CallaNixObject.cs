using UnityEngine;

/// <summary>
/// !CAUTION! Deprecated class. Multiple instances contain this class's script. Be aware, though, some of the instances are used (probably). Be careful when removing this scripts from them, as the may contain required reference setups on the scene.
/// </summary>
/// <remarks>
/// This base class provides the framework for game objects of the game.
/// <para>
/// At the moment of this comment, the following key features are implemented or were planned:
/// </para>
/// <para>- containing of various commands (for example, open or close a vase, stop a gramophone).</para>
/// </remarks>
public partial class CallaNixObject : MonoBehaviour
{
	public string[] commandsArray=new string[ComponentDefs.maxNumComponents] {"Command#0","Command#1","Command#2"};
	public GameObject controlObj;
	
	/// <summary>
	/// Use this field to reference another game object when executing a command.
	/// </summary>
	/// <example>
	/// <para>	A collider triggers an is opened when player goes through it.</para>
	/// </example>
	[HideInInspector]
	public GameObject dependTarget;
	
	public void ExecuteCommand(string command) {
		ExecuteCommand(command, null);
	}

	public virtual void ExecuteCommand(string command, GameObject dependT = null)
	{
		if (dependT)
		{
			dependTarget = dependT;
		}
		
		if (CommandExists(command))
		{
			Invoke(command, 0);
		}
		else
		{
			Debug.LogWarning("There's no '" + command + "' command in " + gameObject.name);
		}
	}
	
	protected bool CommandExists(string command)
	{
		foreach (string com in commandsArray)
		{
			if (com == command)
			{
				return true;
			}
		}
		
		return false;
	}
}
