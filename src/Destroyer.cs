/*
 * Turns up to a list of target objects on or off, or destroys them. This can be done through the
 * public methods, through the disable and kill properties, or by polling the fields when an
 * animation drives them.
 */
using UnityEngine;

public class Destroyer : CallaNixObject {
	[SerializeField]private bool _disable = false;
	[SerializeField]private bool _kill	= false;
	public bool disable {
		get { return _disable; }
		set {
			// Enable or Disable runs only when the value changes, but setting kill to true always
			// calls Kill.
			if (_disable != value) {
				if (value) {
					Disable();
				} else {
					Enable();
				}
			} 
			_disable = value; 
		}
	}
	public bool kill {
		get { return _kill; }
		set {
			_kill = value;
			if (_kill) {
				Kill();
			}
		}
	}
	public GameObject[] targets = new GameObject[3];
	public bool controlFromAnimation = false;
	bool goDisabled = false;
	bool goKilled = false;
	void Awake () {
		commandsArray = new string[] {"Enable", "Disable", "Kill"};
	}
	void Start () {
		// Applies the inspector values at startup, because serialized fields bypass the setters.
		if (disable) {
			Disable();
		} else {
			Enable();
		}
		if (kill) {
			Kill();
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Compares the fields with the goDisabled and goKilled flags, so values written without
		// the setters still take effect once.
		if (controlFromAnimation) {
			if (disable && !goDisabled) {
				Disable ();
			}
			if (!disable && goDisabled) {
				Enable ();
			}
			if (kill && !goKilled) {
				Kill ();
			}
		}
	}
	public void Enable() {
		foreach (var target in targets) {
			// Empty or already destroyed slots are skipped.
			if (target) {
				target.SetActive(true);
			}
		}
		goDisabled = false;
	}
	public void Disable() {
		foreach (var target in targets) {
			if (target) {
				target.SetActive(false);
			}
		}
		goDisabled = true;
	}
	public void Kill() {
		foreach (var target in targets) {
			if (target) {
				Destroy(target);
			}
		}
		goKilled = true;
	}
}
