/*
 * The patrol enemies and the chests. Each level whose scene script switches an Enemies-lN group
 * (N being the level's index) gets one enemy of its world there: Monkey, Rat, Bee, Ghost, Guard or
 * Robot, patrolling its limits on the ground before the level's flag, with what the script looks up
 * (Rigidbody, collider, Animator, alert_sign, the orange shown while dizzy, the coin it carries, the
 * Robot's wheel), on layer 10 where the thrown orange makes it dizzy. Each scene gets a chest: in
 * miestas04 under Chest-l1 (MiestasScene hides it in level 2), elsewhere under a Chests group with
 * the ChestPositionsLevelN markers Chest moves it to. EnemyBody moves the enemies' bodies as the
 * physics engine would.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	// The enemies that fit each scene's world, taken in turn by its levels. OlaScene switches no
	// Enemies group, so ola has none.
	static readonly Dictionary<string, string[]> s_EnemyKinds = new Dictionary<string, string[]> {
		{ "miestas04", new[] { "Monkey" } },
		{ "sachta_new", new[] { "Rat" } },
		{ "mishkas03", new[] { "Monkey", "Bee" } },
		{ "pelke", new[] { "Bee", "Rat" } },
		{ "namas", new[] { "Ghost" } },
		{ "fabrikas", new[] { "Robot" } },
		{ "fabrikas02", new[] { "Robot", "Guard" } },
		{ "sapnas02", new[] { "Ghost", "Bee" } },
		{ "hrotorg", new[] { "Guard" } },
	};

	static void Creatures(string scene)
	{
		int[] levels = Registry.levelSceneNames.Where(e => e.Value == scene).Select(e => (int)e.Key).OrderBy(l => l).ToArray();
		string[] kinds;
		if (s_EnemyKinds.TryGetValue(scene, out kinds))
		{
			foreach (int level in levels)
			{
				// Level 1 of miestas04 is the intro level: its scene script only hides Enemies-l1.
				if (scene == "miestas04" && level == 0)
					continue;
				string name = "Enemies-l" + level;
				GameObject group = EngineHost.FindAny(name) ?? Build.Obj(name, null);
				Enemy(kinds[level % kinds.Length], group, BeforeFlag(level, 8f));
			}
		}

		if (scene == "miestas04")
		{
			GameObject group = EngineHost.FindAny("Chest-l1") ?? Build.Obj("Chest-l1", null);
			PlaceChest(group, BeforeFlag(0, 9f));
		}
		else
		{
			GameObject group = Build.Obj("Chests", null);
			PlaceChest(group, BeforeFlag(levels[0], 3f));
			foreach (int level in levels)
			{
				GameObject positions = Build.Obj("ChestPositionsLevel" + level, null);
				Build.Obj("position0", positions).transform.position = BeforeFlag(level, 3f);
			}
		}
	}

	// A place on the ground that far before the level's flag (flag-lN), towards where the players
	// start; without a flag, that far ahead of the start.
	static Vector3 BeforeFlag(int level, float distance)
	{
		Vector3 start = LevelParts.players[0].transform.position;
		GameObject flag = EngineHost.FindAny("flag-l" + level);
		if (flag == null)
			return new Vector3(start.x + distance, 0f, start.z);
		Vector3 end = flag.transform.position;
		Vector3 back = new Vector3(start.x - end.x, 0f, start.z - end.z);
		if (back.magnitude < 0.01f)
			back = Vector3.left;
		return end + back.normalized * distance;
	}

	/// <summary>
	/// A patrol enemy of that kind (Monkey, Rat, Bee, Ghost, Guard, Robot) under group, patrolling 3
	/// units either side of position.
	/// </summary>
	public static GameObject Enemy(string kind, GameObject group, Vector3 position)
	{
		GameObject enemy = Build.Obj(kind, group, typeof(Rigidbody), typeof(Animator), typeof(EnemyBody));
		enemy.transform.position = position;
		enemy.tag = kind == "Guard" || kind == "Robot" ? "Enemy" : kind;
		enemy.layer = 10;
		enemy.GetComponent<Rigidbody>().freezeRotation = true;
		Build.Obj("Model", enemy);
		Build.Obj("alert_sign", enemy).transform.localPosition = new Vector3(0f, 2f, 0f);
		GameObject orange = null;
		if (kind == "Monkey" || kind == "Rat" || kind == "Bee")
		{
			orange = Build.Obj("apelsinas", enemy);
			orange.transform.localPosition = new Vector3(0f, 1.3f, 0f);
		}
		GameObject coin = kind == "Guard" ? null : EnemyCoin(enemy);

		switch (kind)
		{
		case "Monkey":
			EnemyCapsule(enemy, 0.45f, 0.3f, 0.8f);
			Monkey monkey = enemy.AddComponent<Monkey>();
			monkey.smart = new Monkey.Smart { enabled = true };
			monkey.apelsinas = orange;
			monkey.coin = coin;
			monkey.leftDistance = 3f;
			monkey.rightDistance = 3f;
			break;
		case "Rat":
			// Rat.Start sets its capsule itself.
			enemy.AddComponent<CapsuleCollider>();
			Rat rat = enemy.AddComponent<Rat>();
			rat.smart = new Rat.Smart { enabled = true };
			rat.apelsinas = orange;
			rat.coin = coin;
			rat.leftDistance = 3f;
			rat.rightDistance = 3f;
			break;
		case "Bee":
			// The bee flies its figure above the ground; the player and the orange meet its trigger.
			enemy.transform.position = position + Vector3.up * 2f;
			SphereCollider sting = enemy.AddComponent<SphereCollider>();
			sting.isTrigger = true;
			sting.radius = 0.4f;
			Bee bee = enemy.AddComponent<Bee>();
			bee.smart = new Bee.Smart { enabled = true };
			bee.apelsinas = orange;
			bee.coin = coin;
			bee.radius = 1f;
			break;
		case "Ghost":
			EnemyCapsule(enemy, 0.7f, 0.4f, 1.4f);
			Ghost ghost = enemy.AddComponent<Ghost>();
			ghost.smart = new Ghost.Smart { enabled = true };
			ghost.coin = coin;
			ghost.leftDistance = 3f;
			ghost.rightDistance = 3f;
			break;
		case "Guard":
			EnemyCapsule(enemy, 0.9f, 0.4f, 1.8f);
			Guard guard = enemy.AddComponent<Guard>();
			guard.smart = new Guard.Smart { enabled = true };
			guard.leftDistance = 3f;
			guard.rightDistance = 3f;
			break;
		case "Robot":
			EnemyCapsule(enemy, 0.6f, 0.4f, 1.2f);
			GameObject wheel = Build.Obj("wheel", enemy, typeof(Rotate));
			wheel.transform.localPosition = new Vector3(0f, 0.2f, 0f);
			Robot robot = enemy.AddComponent<Robot>();
			robot.smart = new Robot.Smart { enabled = true };
			robot.wheel = wheel;
			robot.coin = coin;
			robot.leftDistance = 3f;
			robot.rightDistance = 3f;
			break;
		}
		return enemy;
	}

	static void EnemyCapsule(GameObject enemy, float centerY, float radius, float height)
	{
		CapsuleCollider capsule = enemy.AddComponent<CapsuleCollider>();
		capsule.center = new Vector3(0f, centerY, 0f);
		capsule.radius = radius;
		capsule.height = height;
	}

	// The coin an enemy carries: a copy of the coin prefab that circles above it once dropped.
	static GameObject EnemyCoin(GameObject enemy)
	{
		GameObject prefab = EngineHost.FindAny("Registry").GetComponent<Registry>().coinPrefab;
		GameObject coin = (GameObject)Object.Instantiate(prefab, enemy.transform.position + Vector3.up * 1.5f, Quaternion.identity);
		coin.name = "coin";
		coin.transform.SetParent(enemy.transform, true);
		CircularMovement circle = coin.AddComponent<CircularMovement>();
		circle.radius = 0.5f;
		return coin;
	}

	// A chest under group: its trigger opens it; the coins and the wardrobe items (each with a
	// SimpleRotate, off until given) come out of its Spawn child.
	static Chest PlaceChest(GameObject group, Vector3 position)
	{
		GameObject go = Build.Obj("Chest", group, typeof(Animation));
		go.transform.position = position;
		BoxCollider box = go.AddComponent<BoxCollider>();
		box.isTrigger = true;
		box.center = new Vector3(0f, 0.5f, 0f);
		box.size = new Vector3(1.5f, 1f, 1f);
		GameObject spawn = Build.Obj("Spawn", go);
		spawn.transform.localPosition = new Vector3(0f, 0.8f, 0f);
		foreach (string item in WardrobeSaving.instance.m_ItemNames)
		{
			GameObject shown = Build.Obj(item, spawn, typeof(SimpleRotate));
			shown.transform.localScale = Vector3.one * 0.3f;
			shown.GetComponent<SimpleRotate>().enabled = false;
		}
		Chest chest = go.AddComponent<Chest>();
		chest.m_Coin = EngineHost.FindAny("Registry").GetComponent<Registry>().coinPrefab;
		return chest;
	}
}

/// <summary>
/// Host part, standing in for the physics engine on an enemy's Rigidbody (the engine stand-in has no
/// dynamics): each fixed step the body moves by its horizontal velocity on the axes its constraints
/// leave free, and ground friction (a default material's, about 6 units/s²) slows what nothing
/// pushes, so an enemy that stops driving itself comes to rest. Height stays.
/// </summary>
public class EnemyBody : MonoBehaviour
{
	const float Friction = 6f;
	Rigidbody m_Body;

	void Awake()
	{
		m_Body = GetComponent<Rigidbody>();
	}

	void FixedUpdate()
	{
		if (m_Body.isKinematic)
			return;
		Vector3 velocity = m_Body.velocity;
		if ((m_Body.constraints & RigidbodyConstraints.FreezePositionX) != 0)
			velocity.x = 0f;
		if ((m_Body.constraints & RigidbodyConstraints.FreezePositionZ) != 0)
			velocity.z = 0f;
		velocity.y = 0f;
		transform.position += velocity * Time.fixedDeltaTime;
		float speed = velocity.magnitude;
		if (speed > 0f)
		{
			Vector3 slowed = velocity * (Mathf.Max(0f, speed - Friction * Time.fixedDeltaTime) / speed);
			m_Body.velocity = new Vector3(slowed.x, m_Body.velocity.y, slowed.z);
		}
	}
}
