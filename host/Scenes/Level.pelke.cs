/*
 * The pelke scene's own part (see LevelScene.cs for the shared part).
 */
using UnityEngine;

public static partial class Scenes
{
	static void Pelke()
	{
	}
}
