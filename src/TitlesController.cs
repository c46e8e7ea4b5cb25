/*
 * Looks up a localized title by number and shows it either on the shared title overlay or over the
 * player. Title numbers map to term indices offset by two.
 */
using UnityEngine;
using I2.Loc;

public class TitlesController : MonoBehaviour
{
    public int m_titleIdOnTrigger;
    public bool m_PlayOnAwake = false;
    public Color m_TextColor = Color.white;
    public bool m_UseFullScreenWidth = true;

    public void SetTitle(int titleId)
    {
        LanguageSource ls = I2.Loc.LanguageSource.instance;
        // titleId 5 reads term 3; ids 0, 1 and 2 all clamp to term 0.
        string term = ls.GetTermTranslation(ls.mTerms[Mathf.Clamp(titleId-2,0,9999)].Term);
        // An empty translation falls back to the term's own key.
        if (term.Length == 0)
        {
            term = ls.mTerms[Mathf.Clamp(titleId-2, 0, 9999)].Term;
        }
        Debug.Log("SetTitle titleId: " + titleId + " term: " + (term) + "count: " + ls.mTerms.Count);

        // The overlay controller must sit on the same object as the LanguageSource.
        var titlesIntroUIController = ls.transform.GetComponent<TitlesIntroUIController>();
        titlesIntroUIController.SetText(term, m_TextColor, m_UseFullScreenWidth);
    }

    public void PlayTitleFromTrigger()
    {
        LanguageSource ls = I2.Loc.LanguageSource.instance;
        string term = ls.GetTermTranslation(ls.mTerms[Mathf.Clamp(m_titleIdOnTrigger - 2, 0, 9999)].Term);
        if (term.Length == 0)
        {
            term = ls.mTerms[Mathf.Clamp(m_titleIdOnTrigger - 2, 0, 9999)].Term;
        }
        Debug.Log("SetTitle HEAD titleId: " + m_titleIdOnTrigger + " term: " + (term));

        Registry.player.GetComponent<CustomCharacterController>().SetTitleText(term, m_TextColor);
    }


    void Start()
    {
        if (m_PlayOnAwake)
        {
            LanguageSource ls = I2.Loc.LanguageSource.instance;
            // Unlike the other two paths, this one shows the translation even when it is empty.
            string term = ls.GetTermTranslation(ls.mTerms[Mathf.Clamp(m_titleIdOnTrigger - 2, 0, 9999)].Term);
            Registry.player.GetComponent<CustomCharacterController>().SetTitleText(term, m_TextColor);
        }
    }
}
