using UnityEngine;

public class EnableObj : CallaNixObject {
	public GameObject[] targets=new GameObject[3];
	public float delayTime;
	// Use this for initialization
	void Awake () {
		commandsArray = new string[1] {"Enable"} ;
	}
	
	// Use this for initialization
	void Start () {
		Invoke("Enable", delayTime); 
	
	}

	public void Enable () {
		foreach (GameObject go in targets)
			if (go)
				go.SetActive(true);
		
	}
}
