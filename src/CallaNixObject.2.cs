using UnityEngine;

public class CallaNixObject : MonoBehaviour {
	public string[] commandsArray=new string[ComponentDefs.maxNumComponents] {"Command#0","Command#1","Command#2"};
	public GameObject controlObj;
	public void ExecuteCommand(string command) {
		SendMessage(command);
	}
	public void ExecuteCommand(string command, GameObject activator) {
		CallaNixObject _activator=activator.GetComponent<CallaNixObject>();
		if(_activator.controlObj!=null) {
			_activator.controlObj.SendMessage(command);
		} else {
		 SendMessage(command);
		}
	}
}
