/*
 * Declares a component class with no members or behaviour.
 */
using UnityEngine;

public class SelectPlayer : MonoBehaviour {

}
