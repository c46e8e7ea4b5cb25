/*
 * The level scripting objects (triggers, doors, walls, blocks, motors ...) and inventory items.
 */
using UnityEngine;

public static partial class Scenes
{
	static void Scripting(string scene)
	{
	}
}
