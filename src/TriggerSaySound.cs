/*
 * Execute, registered in Awake as the only command name, starts the object's title if it has a
 * TitlesController and hands the three per-character sounds to the sound player.
 */
using UnityEngine;

public class TriggerSaySound : CallaNixObject
{
    public SoundTypes m_SaraSound;
    public SoundTypes m_OscarSound;
    public SoundTypes m_KaiSound;

    void Awake()
    {
        commandsArray = new string[] {"Execute"};
    }

    public void Execute()
    {
        // Activates title
        TitlesController titles = GetComponent<TitlesController>();
        if (titles)
            titles.PlayTitleFromTrigger();

        SoundPlayer.m_Instance.PlaySound(m_SaraSound,m_OscarSound,m_KaiSound);
    }
}
