/*
 * The scenes, built in code: one builder for each name that Application.LoadLevel uses. The menu
 * is index 0 (and "menu"); each level scene name of Registry.levelSceneNames follows. A builder
 * holds only the objects, components and inspector values that the scripts look up, plus the
 * things the level's jobs act on; art is a blank placeholder. After a level's own builder, the
 * level scripting objects, the creatures (enemies, chests) and the props are added to it.
 */
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	public static void RegisterAll()
	{
		Register("menu_mishkas", Menu);
		Register("menu", Menu);
		foreach (string name in Registry.levelSceneNames.Values.Distinct())
		{
			string scene = name;
			Register(scene, () => {
				Level(scene);
				Scripting(scene);
				Creatures(scene);
				Props(scene);
			});
		}
	}

	static void Register(string name, System.Action build)
	{
		EngineHost.RegisterScene(name, () => {
			Debug.Log("Scene loaded: " + name);
			build();
		});
	}
}
