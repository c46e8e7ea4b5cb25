/*
 * Lets the player pick a character in the intro scene by touch: each new touch is raycast from the
 * main camera, and if it hits one of m_Buttons, that button's index becomes the active player id.
 * A selection plays the character's introduction, moves the selection mark, hides the helper
 * arrows, enables the play button, focuses the camera and refreshes the map pin, then locks the
 * buttons for 2.1 seconds with a coroutine. Touches are ignored while the parents dialog is open.
 */
using UnityEngine;
using System.Collections;

public class IntroCharacterSelection : MonoBehaviour {

    public Collider[] m_Buttons;
    public GameObject[] m_ActiveMarks;
    public GameObject[] m_HelpArrows;
    bool m_EnabledButtons = true;

    void Start()
    {
        ActivateSelectionMark(Registry.active_player_id);
        ActivateHelperArrows(0);
    }

    void Update()
    {
        ProcessInputs();
    }

    void ProcessInputs()
    {
        // Only touches in the Began phase count, so a finger held down selects once.
        for (int i = 0; i < Input.touchCount; i++) 
		{
			if (Input.GetTouch (i).phase.Equals (TouchPhase.Began))
				Click (Input.GetTouch (i).position);
		}
    }

    void Click(Vector3 pos)
    {
        if(GetComponent<IntroForParents>().m_DialogOpened) return;
        // Create Raycast
        RaycastHit hit = new RaycastHit();

        // Convert click position to terrain raycast 
        Ray myRay = Camera.main.ScreenPointToRay(pos);

        // Check if click if on mapPart
        if (Physics.Raycast(myRay,out hit))
        {
            for (int i = 0; i < m_Buttons.Length; i++)
            {
                // A hit on any collider not in m_Buttons falls through without effect.
                if (m_Buttons [i] == hit.collider)
                {
                    // While buttons are locked a matching hit still returns here, so a quick
                    // repeat touch neither reselects nor replays the title.
                    if(m_EnabledButtons)
                    {
                        ActivateCharacter(i);

                        m_Buttons[i].GetComponent<TitlesController>().SetTitle(m_Buttons[i].GetComponent<TitlesController>().m_titleIdOnTrigger);
                    }
                    return;
                }
            }
        }
    }

    void ActivateCharacter(int id)
    {
        SoundsManager.Instance.PlayIntroduction(id);
        StartCoroutine(DisableButtonsForTime());
        Registry.active_player_id = id;
        ActivateSelectionMark(id);
        ActivateHelperArrows(0);
        GetComponent<IntroHUD>().EnablePlayButton(true);
        GetComponent<IntroAnimationController>().FocusChild(id);
        GetComponent<IntroMap>().RefreshPinVisual();
    }

    void ActivateSelectionMark(int id)
    {
        // Only the mark whose index equals id is shown; an id outside the array hides them all.
        for(int i = 0; i < m_ActiveMarks.Length; i++)
        {
            m_ActiveMarks[i].SetActive(id == i);
        }
    }

    public void ActivateHelperArrows(int value)
    {
        for(int i = 0; i < m_HelpArrows.Length; i++)
        {
            // Only a value of 1 shows the arrows; any other value, such as the 0 passed here,
            // hides them all.
            m_HelpArrows[i].SetActive(value == 1);
        }
    }

    public void EnableButtons(bool enable)
    {
        m_EnabledButtons = enable;
    }

    IEnumerator DisableButtonsForTime()
    {
        m_EnabledButtons = false;
        yield return new WaitForSeconds(2.1f);
        // This re-enables buttons after the wait even if EnableButtons(false) was called in the
        // meantime.
        m_EnabledButtons = true;
    }
}
