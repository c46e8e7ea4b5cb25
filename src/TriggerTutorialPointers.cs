/*
 * Shows or hides tutorial pointers on the HUD buttons the first time a Player-tagged collider
 * enters this trigger. Start finds the Help children of the jump, left, right, use and fire
 * buttons under GUICamera; the trigger then applies m_Enable to the group picked by m_Type, and
 * m_Triggered makes later entries do nothing.
 */
using UnityEngine;

public class TriggerTutorialPointers : MonoBehaviour {

    public enum ButtonTypes
    {
        Movement,
        Jump,
        Action
    };

    public bool m_Enable;
    public ButtonTypes m_Type;

    GameObject m_LeftButton;
    GameObject m_RightButton;
    GameObject m_JumpButton;
    GameObject m_ActionButton;
    GameObject m_FireButton;

    bool m_Triggered;
    void Start () 
    {
        Transform _guiCamera = GameObject.Find("GUICamera").transform;
        m_JumpButton = _guiCamera.transform.Find("Canvas/HUD/Jump Button/Help").gameObject;
        m_LeftButton = _guiCamera.transform.Find("Canvas/HUD/Left Button/Help").gameObject;
        m_RightButton = _guiCamera.transform.Find("Canvas/HUD/Right Button/Help").gameObject;
        m_ActionButton = _guiCamera.transform.Find("Canvas/HUD/Use Button/Help").gameObject;
        m_FireButton = _guiCamera.transform.Find("Canvas/HUD/Fire Button/Help").gameObject;
    }

    public void EnableMovePointers(bool value)
    {
        m_LeftButton.SetActive(value);
        m_RightButton.SetActive(value);
    }

    public void EnableActionPointers(bool value)
    {
        m_ActionButton.SetActive(value);
        m_FireButton.SetActive(value);
    }

    public void EnableJumpButton(bool value)
    {
        // The jump group also switches the right-button pointer, so it overrides what a Movement
        // trigger set for that button.
        m_RightButton.SetActive(value);
        m_JumpButton.SetActive(value);
    }

    void OnTriggerEnter(Collider c)
    {
        if(c.CompareTag("Player"))
        {
            if(m_Triggered)
                return;
            switch (m_Type)
            {
                case ButtonTypes.Movement:
                    EnableMovePointers(m_Enable);
                    break;

                case ButtonTypes.Jump:
                    EnableJumpButton(m_Enable);
                    break;

                case ButtonTypes.Action:
                    EnableActionPointers(m_Enable);
                    break;
            }
            // This is set only for Player-tagged colliders, so other objects entering do not use
            // up the trigger.
            m_Triggered = true;
        }
    }
}
