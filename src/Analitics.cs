/*
 * Collects per-level gameplay counters (enemy hits, whether a chest was opened and its type, and
 * the time of the last enemy hit) and sends them, along with one-off gameplay events, to Unity
 * Analytics as custom events. Init resets the counters, the Add and Set methods update them during
 * play, and FinishTrigger and Exit read them when the level ends or the app closes.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Analytics;

public class Analitics : GameComponent
{
	private int m_EnemyHitCount;
	/// <summary>
	/// Time.time of the most recent enemy hit; -1 means no hit has been recorded since Init.
	/// </summary>
	private float m_TimeFromLastEnemyHit;

	private bool m_ChestOpened;
	private string m_ChestType = "None";

	public Analitics() : base()
	{
	}

	public override void Init()
	{
		// Init is the only reset here, so counts gathered before FinishTrigger carry over until
		// Init runs again.
		m_TimeFromLastEnemyHit = -1;
		m_EnemyHitCount = 0;
		m_ChestOpened = false;
		m_ChestType = "None";
	}

	public void FinishTrigger(float time, int stars, int score)
	{
		string eventName = "FinishTrigger";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("Time spent", time);
		parameters.Add("Stars collected", stars);
		parameters.Add("Coins collected", score);
		parameters.Add("Chest opened", m_ChestOpened);
		parameters.Add("Chest type", m_ChestType);
		parameters.Add("Enemy hit count", m_EnemyHitCount);
		Analytics.CustomEvent(eventName, parameters);
	}

	public void LevelLoadTrigger()
	{
		// Sent only while Main.m_Intro is set; Time.time is the number of seconds since the app
		// started.
		if (!Main.m_Intro)
			return;

		string eventName = "IntroScene";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("Time spent", Time.time);
		parameters.Add("Selected character", Registry.active_player_id);
		Analytics.CustomEvent(eventName, parameters);
	}

	public void JumpedOverMenuBar()
	{
		// The PlayerPrefs key persists across sessions, so this event is sent once per device
		// until the key is removed.
		if (PlayerPrefs.HasKey("FirstJump"))
			return;

		PlayerPrefs.SetInt("FirstJump", 1);

		string eventName = "FirstJump";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("Time spent", Time.time);
		Analytics.CustomEvent(eventName, parameters);
	}

	public void ClickedOnItem(string itemName)
	{
		string eventName = "ItemSelected";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("Item type", itemName);
		Analytics.CustomEvent(eventName, parameters);
	}

	public void FinishedCutScene(bool skipped)
	{
		string eventName = "Cut scene watched";
		Dictionary<string, object> parameters = new Dictionary<string, object>();
		parameters.Add("Skipped", skipped);
		parameters.Add("Level", Application.loadedLevelName);
		Analytics.CustomEvent(eventName, parameters);
	}

	public void Exit()
	{
		// Reports the seconds since the last enemy hit, so a hit at 12.5 and a close at 40 gives
		// 27.5; with no hit recorded it sends -1.
		if (m_TimeFromLastEnemyHit > 0)
		{
			string eventName = "AppClosed";
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("Scene name", Application.loadedLevelName);
			parameters.Add("Time from last enemie hit", Time.time - m_TimeFromLastEnemyHit);
			Analytics.CustomEvent(eventName, parameters);
		}
		else
		{
			string eventName = "AppClosed";
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			parameters.Add("Scene name", Application.loadedLevelName);
			parameters.Add("Time from last enemie hit", -1);
			Analytics.CustomEvent(eventName, parameters);
		}
	}

	public void SaveEnemyhitTime()
	{
		m_TimeFromLastEnemyHit = Time.time;
	}

	public void AddEnemieHitCount()
	{
		m_EnemyHitCount++;
	}

	public int GetEnemyHitCount()
	{
		return m_EnemyHitCount;
	}

	public void SetOpenedChest()
	{
		m_ChestOpened = true;
	}

	public bool IsChestOpened()
	{
		return m_ChestOpened;
	}

	public void SetChestType(string type)
	{
		m_ChestType = type;
	}

	public string GetChestType()
	{
		return m_ChestType;
	}
}
