/*
 * A pause screen component that holds no fields or behavior.
 */
using UnityEngine;
using LevelEditorSpace;
using UnityEngine.UI;

public class PauseUI : MonoBehaviour {

}
