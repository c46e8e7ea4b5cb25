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

		Registry.levelFinished = true;
		if ((bool)Registry.player)
		{
			Registry.player.GetComponent<CustomCharacterController>().DisableControls(true, 1000f);
		}
		if ((bool)controls)
		{
			controls.GetComponent<HUD>().EnableHUD(false);
		}
		if ((bool)bossObj)
		{
			bossObj.SetActive(false);
		}
		if ((bool)Registry.scene.GetComponent<AudioSource>())
		{
			Registry.scene.GetComponent<AudioSource>().Stop();
			switch (Registry.currentLevel)
			{
				case 6:
				case 7:
				case 8:
					(GameObject.Find("sound (bg fx)").GetComponent<AudioSource>() as AudioSource).enabled = false;
					(GameObject.Find("sound (bg music)").GetComponent<AudioSource>() as AudioSource).enabled = false;
					(GameObject.Find("sound (meska breath)").GetComponent<AudioSource>() as AudioSource).enabled = false;
					break;
				case 12:
				case 13:
				case 14:
					(GameObject.Find("sound (bg)").GetComponent<AudioSource>() as AudioSource).enabled = false;
					break;
				case 9:
					GameObject gameObject = GameObject.Find("trigger (lake)");
					if ((bool)gameObject)
					{
						(gameObject.GetComponent<AudioSource>() as AudioSource).enabled = false;
					}
					break;
				case 26:
				case 27:
				case 28:
					(GameObject.Find("sound (bg)").GetComponent<AudioSource>() as AudioSource).enabled = false;
					break;
			}
		}
		if ((bool)GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().Play();
		}
		base.Invoke("LoadScene", 3f);
	}

	public void Mute()
	{
		if ((bool)GetComponent<AudioSource>())
		{
			GetComponent<AudioSource>().Stop();
		}
	}

	private void ShowCurtain()
	{
		if ((bool)curtain)
		{
			curtain.GetComponent<CallaNixObject>().ExecuteCommand("Enable");
		}
	}

	private void ShowEnd()
	{
		if ((bool)levelEnd)
		{
			levelEnd.GetComponent<CallaNixObject>().ExecuteCommand("Enable");
		}
		base.Invoke("ShowStars", 0.3f);
	}

	void ShowKeyPart(){
		if((bool)finishScreen) {
			finishScreen.GetComponent<FinishScreen>().MoveActiveParts();
		}
	}

	void ShowStars()
	{
		if ((bool)stars)
		{
			int num = 0;
			
			stars.GetComponent<CallaNixObject>().ExecuteCommand("Enable");
			
			foreach (Transform item in stars.transform)
			{
				switch (item.name)
				{
				case "Object001":
					float num2 = (float)Registry.score * 1f / (float)Registry.totalScore;
					if (num2 >= Registry.achievementScorePercentage)
					{
						if ((bool)starOn_Material)
						{
							item.gameObject.GetComponent<Renderer>().material = starOn_Material;
						}
						num++;
					}
					else if ((bool)starOff_Material)
					{
						item.gameObject.GetComponent<Renderer>().material = starOff_Material;
					}
					break;
				case "Object002":
					if (Registry.timeBonus)
					{
						if ((bool)starOn_Material)
						{
							item.gameObject.GetComponent<Renderer>().material = starOn_Material;
						}
						num++;
					}
					else if ((bool)starOff_Material)
					{
						item.gameObject.GetComponent<Renderer>().material = starOff_Material;
					}
					break;
				}
			}
			
			num++;
			if (Registry.levelStars[Registry.currentLevel] < num)
			{
				Registry.levelStars[Registry.currentLevel] = num;
			}

			if(OnStarsCollected != null){
				OnStarsCollected(num);
			}
		}
	}

	private void LoadScene()
	{
	}

	private bool CheckCondition(GameObject player){
		if(checkForKey){
			if((bool)keyPart && player.GetComponent<Inventory>().ItemExists(keyPart)){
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
		if ((bool)Registry.scene)
		{
			if ((bool)Registry.scene.GetComponent<BaseScene>())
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
