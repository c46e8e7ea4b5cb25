/*
 * Turns a list of target objects on or off, or destroys them. This is driven either by calls to
 * Enable, Disable and Kill or by the serialized disable and kill flags. Start applies the flags
 * once, and goDisabled and goKilled record what was last applied so Update can catch up when
 * controlFromAnimation is set.
 */
using UnityEngine;

public class Disabler : CallaNixObject {
	public GameObject[] targets=new GameObject[3];
	[SerializeField]
	private bool _disable;
	public bool disable { 
        get {
            return _disable;
        }
        set {
            // Acts only on a change, so setting the same value twice does not reapply it.
            if (_disable != value) {
                if (value)
                	Disable();
                else
                	Enable();
                }
                _disable = value;
        }
    }
    [SerializeField]
	private bool _kill;
	public bool kill { 
        get {
            return _kill;
        }
        set {
        	_kill=value;
        	// Setting true destroys the targets each time it is set. Setting false does not bring
        	// them back.
        	if (_kill)
        		Kill();
        }
    }
	public bool controlFromAnimation;
	bool goDisabled;
	bool goKilled;
	
	void Awake () {
		commandsArray = new string[3] {"Enable", "Disable", "Kill"};
	}
	
	// Use this for initialization
	void Start () {
		if (disable)
			Disable();
		else
			Enable();
		if (kill)
			Kill();
	
	}
	
	// Update is called once per frame
	void Update () {
		// Changes written straight to the serialized fields bypass the property setters. That is
		// why the last applied state is compared here every frame instead.
		if (controlFromAnimation) {
			if (disable && !goDisabled)
				Disable();
			if (!disable && goDisabled)
				Enable();
			if (kill && !goKilled)
				Kill();
			}
		
	}
	
	public void Enable () {
		foreach (GameObject go in targets)
			if (go)
				go.SetActive(true);
		goDisabled=false;
	}
	
	public void Disable () {
		foreach (GameObject go in targets)
			if (go)
				go.SetActive(false);
		goDisabled=true;
	}
	
	public void Kill() {
		// Destroyed entries read as false afterwards, so later loops skip them.
		foreach (GameObject go in targets)
			if (go)
				Destroy(go);
		goKilled=true;
	}
}
