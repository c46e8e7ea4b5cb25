using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Starts the game from the menu scene and stays for the whole run: loads the saved progress,
/// creates the game's services (ads, analytics, banner, monetization data, quality) and serves
/// them through Get. m_Intro is true until the player comes back from a level, so the menu plays
/// its intro only on the first start.
/// </summary>
public class Main : MonoBehaviour
{
	public static Main m_Instance;
	public static bool m_Intro = true;
	public static bool m_AllLevelUnlocked = false;

	private List<GameComponent> m_Components = new List<GameComponent>();

	void Awake()
	{
		if (m_Instance != null && m_Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		m_Instance = this;
		DontDestroyOnLoad(gameObject);

		SaveManager.LoadData();

		m_Components.Add(new MonetizationData());
		m_Components.Add(new QualitySettingsController());
		m_Components.Add(new Analitics());
		m_Components.Add(new AdsController());
		m_Components.Add(new BannerController());
		foreach (GameComponent component in m_Components)
			component.Init();
	}

	public T Get<T>() where T : GameComponent
	{
		foreach (GameComponent component in m_Components)
			if (component is T)
				return (T)component;
		return null;
	}

	void OnApplicationQuit()
	{
		Get<Analitics>().Exit();
	}

	/// <summary>
	/// A scene left while paused (the pause menu's Menu button stops time) runs again.
	/// </summary>
	void OnLevelWasLoaded(int level)
	{
		Time.timeScale = 1;
	}
}
