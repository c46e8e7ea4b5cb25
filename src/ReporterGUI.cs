/*
 * Forwards Unity's OnGUI calls to the sibling Reporter component so it can draw its panel.
 */
using UnityEngine;

public class ReporterGUI : MonoBehaviour
{
	private Reporter reporter;
	
	private void Awake() {
		reporter = gameObject.GetComponent<Reporter>();
	}
	
	private void OnGUI() {
		reporter.OnGUIDraw();
	}
}
