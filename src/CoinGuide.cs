using UnityEngine;

public class CoinGuide : MonoBehaviour
{
	public CoinGuide.axisEnum axis;

	//In which direction collectable can be dropped
	public bool positiveDirection = true;

	private void Start()
	{
	}

	private void Update()
	{
	}

	public enum axisEnum
	{
		X,
		Z
	}
}
