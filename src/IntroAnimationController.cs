/*
 * Drives the intro scene's presentation: at start it either plays the intro camera and movement
 * animations, or, when Main.m_Intro is off, hides the environment, shows the HUD and jumps
 * straight to the map. Sibling scripts call its public methods to fade the FADER text-color tween
 * in or out, toggle the map camera state, focus the camera on a character and make it wave, and
 * switch the environment on or off.
 */
using UnityEngine;

public class IntroAnimationController : MonoBehaviour
{
    public Animator m_CameraAnimator;
    public Animator[] m_PlayerAnimators;
    public Animation m_MovementAnimator;
    public GameObject m_Environment;

    void Start() 
    {
        if(Main.m_Intro)
        {
            m_CameraAnimator.SetTrigger("intro");
            m_MovementAnimator.Play("intro");
        }
        else
        {
            // Passing 0 deactivates the environment object, since only a value of 1 activates it.
            EnableEnvironment(0);
            GetComponent<IntroHUD>().EnableHUDElements(true);
            GetComponent<IntroMap>().InstantMap();
            InstantMap();
        }
    }

    public void FadeToAlpha()
    {
        // Access the Fader gameobject
        TweenTextColor fader = GetComponent<IntroHUD>().m_MainUI.transform.Find("FADER").GetComponent<TweenTextColor>();
		fader.delay = 0;
		fader.from = Color.black;
		fader.to = new Color(0,0,0,0);
		fader.Reset();
		fader.enabled = true;
    }

    /// <summary>
    /// When a callback is given it replaces the tween's onFinished, first activating the fader's
    /// "Text" child and then calling it; with null the existing onFinished is left as it was.
    /// </summary>
    public void FadeToBlack(UITweener.OnFinished fadeEnd = null)
	{
		// Access the Fader gameobject
        TweenTextColor fader = GetComponent<IntroHUD>().m_MainUI.transform.Find("FADER").GetComponent<TweenTextColor>();
		fader.delay = 0;
		fader.from = new Color(0,0,0,0);
		fader.to = Color.black;
		fader.Reset();
		fader.enabled = true;
        if( fadeEnd != null)
            fader.onFinished = delegate () {fader.transform.Find("Text").gameObject.SetActive(true); fadeEnd(); };
	}

    public void EnableMap(bool value)
    {
        m_CameraAnimator.SetBool("map-activated",value);
        // Closing the map also clears InstantMap, so the instant flag set from Start does not stay
        // on after the first close.
        if(!value)
        {
            m_CameraAnimator.SetBool("InstantMap",false);
        }
    }

    void InstantMap()
    {
        m_CameraAnimator.SetBool("InstantMap",true);
    }

    public void FocusChild(int id)
    {
        // The trigger name is built from the id, so id 2 fires "FocusChild2"; the same id indexes
        // m_PlayerAnimators and must be within that array.
        m_CameraAnimator.SetTrigger("FocusChild" + id);
        m_PlayerAnimators[id].SetBool("Wave",true);
    }

    public void EnableEnvironment(int value)
    {
        m_Environment.SetActive(value==1);
    }
}
