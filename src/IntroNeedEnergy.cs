/*
 * A component whose Start and Update are empty, so attaching it adds no behaviour.
 */
using UnityEngine;

public class IntroNeedEnergy : MonoBehaviour {

	void Start () {
	
	}

	void Update () {
	
	}
}
