/*
 * Shows a title on a canvas for a time that grows with its length, then hides it. A new title
 * replaces the current one and restarts the timer.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class TitlesIntroUIController : MonoBehaviour
{
    public GameObject m_TitlesCanvas;
    public Text m_TitlesText;
    public float m_widthRegular;
    public float m_widthReduced;
    Coroutine m_lastRoutine;

    void Start()
   {
       // The first child replaces whatever canvas was set in the inspector.
       m_TitlesCanvas = this.gameObject.transform.GetChild(0).gameObject;
   }
 
    public void SetText(string text, Color textColor, bool useFullScreenWidth = true)
   {
        // Stopping the old timer keeps it from hiding the new title early.
        if (m_lastRoutine != null)
        {
            StopCoroutine(m_lastRoutine);
            m_lastRoutine = null;
        }

        m_lastRoutine = StartCoroutine(ProcessTitleSet(text, textColor, useFullScreenWidth));
    }

    IEnumerator ProcessTitleSet(string text, Color titleColor, bool useFullScreenWidth = true)
    {
        m_TitlesCanvas.SetActive(true);
        this.m_TitlesText.text = text;
        this.m_TitlesText.color = titleColor;

        //Then for the intro only, the width changes slightly
        Vector2 sizeDeltaBefore = this.m_TitlesText.GetComponent<RectTransform>().sizeDelta;
        this.m_TitlesText.GetComponent<RectTransform>().sizeDelta = new Vector2(useFullScreenWidth ?
                                        m_widthRegular : m_widthReduced, sizeDeltaBefore.y);

        // The wait is 0.1 s per character, so a 30-character title stays up for 3 s.
        yield return new WaitForSeconds(text.Length * 0.1f);


        TryCloseCanvas();
    }

    public void TryCloseCanvas()
    {
        m_TitlesCanvas.SetActive(false);
    }
}
