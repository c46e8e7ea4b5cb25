/*
 * Ends the level when a Player-tagged collider enters this trigger, as long as the level is not
 * already finished and, when checkForKey is set, the player's Inventory holds keyPart. Execute,
 * the command listed in commandsArray, ends the level without those checks. Ending raises
 * OnLevelFinish with Registry.levelTime, sets Registry.levelFinished, disables the player's
 * controls and the HUD, silences level ambience, plays this object's sound and schedules LoadScene
 * after 3 seconds. ShowStars, invoked from ShowEnd, awards stars, keeps the best count in
 * Registry.levelStars and raises OnStarsCollected.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class FinishTrigger : CallaNixObject
{
	public static event Action<float, FinishTrigger> OnLevelFinish;
	public static event Action<int> OnStarsCollected;

	public GameObject finishScreen;
	public GameObject curtain;
	public GameObject levelEnd;
	public GameObject stars;

	public Material starOn_Material;
	public Material starOff_Material;

	public string loadScene = "menu";

	public bool checkForKey;
	public GameObject keyPart;

	public GameObject bossObj;

	private GameObject controls;

	private static Dictionary<string, int> dp;

	private void Awake()
	{
		commandsArray = new string[]
		{
			"Execute"
		};
	}

	private void Start()
	{
		controls = GameObject.FindWithTag("Controls");

		// Reset here so the timer counts from this trigger's Start; Update keeps adding
		// Time.deltaTime every frame, even after the level is finished.
		Registry.levelTime = 0.0f;
	}

	private void Update ()
	{
		Registry.levelTime += Time.deltaTime;
	}

	private void OnTriggerEnter(Collider other)
	{
		if (other.gameObject.tag == "Player" && !Registry.levelFinished && CheckCondition(other.gameObject))
		{
			ShowFinishScreen();
		}
	}

	void ShowFinishScreen(){
		if(OnLevelFinish != null){
			OnLevelFinish(Registry.levelTime, this);
		}

		// This flag makes OnTriggerEnter ignore later entries; Execute does not check it.
		Registry.levelFinished = true;
		if (Registry.player)
		{
			Registry.player.GetComponent<CustomCharacterController>().DisableControls(true, 1000f);
		}
		if (controls)
		{
			controls.GetComponent<HUD>().EnableHUD(false);
		}
		if (bossObj)
		{
			bossObj.SetActive(false);
		}
		if (Registry.scene.GetComponent<AudioSource>())
		{
			Registry.scene.GetComponent<AudioSource>().Stop();
			// Only these levels have named ambience objects switched off; in every other level
			// only the scene AudioSource is stopped.
			switch (Registry.currentLevel)
			{
				case (int)Registry.Levels.MISKAS:
				case (int)Registry.Levels.MISKAS_2:
				case (int)Registry.Levels.MISKAS_3:
					GameObject.Find("sound (bg fx)").GetComponent<AudioSource>().enabled = false;
					GameObject.Find("sound (bg music)").GetComponent<AudioSource>().enabled = false;
					GameObject.Find("sound (meska breath)").GetComponent<AudioSource>().enabled = false;
					break;
				case (int)Registry.Levels.NAMAS:
				case (int)Registry.Levels.NAMAS_2:
				case (int)Registry.Levels.NAMAS_3:
					GameObject.Find("sound (bg)").GetComponent<AudioSource>().enabled = false;
					break;
				case (int)Registry.Levels.PELKE:
					GameObject lakeTrigger = GameObject.Find("trigger (lake)");
					if (lakeTrigger)
					{
						lakeTrigger.GetComponent<AudioSource>().enabled = false;
					}
					break;
				case (int)Registry.Levels.HROTORG:
				case (int)Registry.Levels.HROTORG_2:
				case (int)Registry.Levels.HROTORG_3:
					GameObject.Find("sound (bg)").GetComponent<AudioSource>().enabled = false;
					break;
			}
		}
		if (GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().Play();
		}
		base.Invoke("LoadScene", 3f);
	}

	public void Mute()
	{
		if (GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().Stop();
		}
	}

	private void ShowCurtain()
	{
		if (curtain)
		{
			curtain.GetComponent<CallaNixObject>().ExecuteCommand("Enable");
		}
	}

	private void ShowEnd()
	{
		if (levelEnd)
		{
			levelEnd.GetComponent<CallaNixObject>().ExecuteCommand("Enable");
		}
		base.Invoke("ShowStars", 0.3f);
	}

	void ShowKeyPart(){
		if(finishScreen) {
			finishScreen.GetComponent<FinishScreen>().MoveActiveParts();
		}
	}

	void ShowStars()
	{
		if (stars)
		{
			int starCount = 0;
			
			stars.GetComponent<CallaNixObject>().ExecuteCommand("Enable");
			
			foreach (Transform item in stars.transform)
			{
				switch (item.name)
				{
				case "Object001":
					// The cast gives float division: for example, score 8 of totalScore 10 gives
					// 0.8, which earns the star if achievementScorePercentage is at most 0.8.
					float scoreShare = (float)Registry.score / Registry.totalScore;
					if (scoreShare >= Registry.achievementScorePercentage)
					{
						if (starOn_Material)
						{
							item.gameObject.GetComponent<Renderer>().material = starOn_Material;
						}
						starCount++;
					}
					else if (starOff_Material)
					{
						item.gameObject.GetComponent<Renderer>().material = starOff_Material;
					}
					break;
				case "Object002":
					if (Registry.timeBonus)
					{
						if (starOn_Material)
						{
							item.gameObject.GetComponent<Renderer>().material = starOn_Material;
						}
						starCount++;
					}
					else if (starOff_Material)
					{
						item.gameObject.GetComponent<Renderer>().material = starOff_Material;
					}
					break;
				}
			}
			
			// One star is always added for finishing, so with one child of each name the count
			// runs from 1 to 3. For example, meeting the score share without the time bonus gives
			// 2.
			starCount++;
			// Only a higher count is stored, so each level keeps its best result.
			if (Registry.levelStars[Registry.currentLevel] < starCount)
			{
				Registry.levelStars[Registry.currentLevel] = starCount;
			}

			if(OnStarsCollected != null){
				OnStarsCollected(starCount);
			}
		}
	}

	private void LoadScene()
	{
	}

	private bool CheckCondition(GameObject player){
		if(checkForKey){
			// When checkForKey is set and no keyPart is assigned, the condition fails, so entering
			// the trigger cannot finish the level.
			if(keyPart && player.GetComponent<Inventory>().ItemExists(keyPart)){
				return true;
			} else {
				return false;
			}
		}

		return true;
	}

	public void Execute()
	{
		ShowFinishScreen();
	}

	private bool RegistryHasScene()
	{
		if (Registry.scene)
		{
			if (Registry.scene.GetComponent<BaseScene>())
			{
				Debug.Log("<" + Registry.scene.name + ">");
				return true;
			}
			return false;
		}
		return false;
	}

	private void OnDrawGizmos()
	{
		Gizmos.color = Color.magenta;
		Gizmos.DrawCube(new Vector3(base.transform.position.x, base.transform.position.y, base.transform.position.z), new Vector3(0.3f, 0.3f, 0.3f));
		Gizmos.DrawWireCube(transform.position, GetComponent<Collider>().bounds.size);
	}
}
