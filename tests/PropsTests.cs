/*
 * Tests titles, voices, level props and the debug tools inside level scenes. Most tests start a
 * level through Play.StartLevel (reset, menu, then the level's scene with Registry.currentLevel
 * set) and act through Type, which runs one host command such as hit, leave or down. They then
 * step or run frames before measuring transforms, animator parameters, audio and text. Some tests
 * change a component's fields after the level loads and step a frame so the change takes effect.
 * The LetterSpacing test feeds it bare meshes from Quads, and the CoinManager tests work on
 * PlayerPrefs alone, without a scene.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

/// <summary>
/// Titles and voices (21), props and effects (24) and the debug tools (25), in the level scenes as
/// the host builds them: the menu starts (Main), then the level loads with Registry.currentLevel set,
/// and the player acts through the host's typed commands.
/// </summary>
public class PropsTests : PlayTests
{
	/// <summary>
	/// Resets before each test as well as after it, so nothing is left over from an earlier test.
	/// </summary>
	public PropsTests()
	{
		Play.Reset();
	}

	static void Type(string command)
	{
		// Runs one host command; its text output goes to TextWriter.Null and is dropped.
		Commands.Execute(command, TextWriter.Null);
	}

	// ---- 21. Titles and voices ----

	[Fact]
	public void SaySound_PlaysTheActiveCharactersVoiceAndTitle()
	{
		StartLevel(Registry.Levels.MIESTAS, 1);
		// Oscar's voice lasts 3 s, the others' 0.5 s: the one heard tells whose it is.
		SoundPlayer.m_Instance.m_Clips[(int)SoundTypes.JumpOscar] = Build.Clip("jump_oscar", 3f);

		Type("hit Player1 trigger-say-lets-go");
		// A frame after the contact lets the title and voice start.
		EngineHost.Step();

		GameObject title = Find("Player1/Canvas");
		Assert.True(title.activeSelf);
		Assert.Equal("Let's go, the city is waiting!", Find("Player1/Canvas/Text").GetComponent<Text>().text);
		// At 2 s only the 3 s voice can still be playing, so this shows player 1's voice was
		// chosen.
		EngineHost.Run(2f);
		Assert.True(SoundPlayer.m_Instance.GetComponent<AudioSource>().isPlaying);
		Assert.True(title.activeSelf);
		// 30 characters stay 3.75 s (an eighth of a second each).
		EngineHost.Run(1.2f);
		// At 3.2 s the 3 s voice has ended but the title's 3.75 s has not; the 0.6 s after that
		// passes 3.75 s.
		Assert.True(title.activeSelf);
		Assert.False(SoundPlayer.m_Instance.GetComponent<AudioSource>().isPlaying);
		EngineHost.Run(0.6f);
		Assert.False(title.activeSelf);
	}

	[Fact]
	public void TitleOnAwake_TheCharacterSaysTheAimWhenTheLevelStarts()
	{
		StartLevel(Registry.Levels.HROTORG, 2);

		Assert.True(Find("Player2/Canvas").activeSelf);
		Assert.Equal("We have to stop Hrothorg!", Find("Player2/Canvas/Text").GetComponent<Text>().text);
	}

	// ---- 24. Props and effects ----

	[Fact]
	public void CityProps_TurnScrollDriveAndHide()
	{
		StartLevel(Registry.Levels.MIESTAS);
		Transform fan = Find("roof-fan").transform;
		Quaternion start = fan.rotation;
		Vector3 car = Find("car").transform.position;

		EngineHost.Run(0.5f);

		// A turn each 2 s, 3 units a second forward (+x), 0.2 of the texture a second.
		Assert.InRange(Quaternion.Angle(start, fan.rotation), 85f, 95f);
		// In 0.5 s the fan makes a quarter turn (90°), the car moves 1.5 units and the river's
		// offset 0.1; the ranges allow for frame error.
		Assert.InRange(Find("car").transform.position.x - car.x, 1.4f, 1.6f);
		Vector2 offset = Find("river").GetComponent<Renderer>().material.GetTextureOffset("_MainTex");
		Assert.InRange(offset.y, 0.09f, 0.11f);
		Assert.False(Find("camera-bounds").GetComponent<Renderer>().enabled);
	}

	[Fact]
	public void MineProps_TrolleyDrivesWhilePushedLiftCirclesBarrierStopsAtItsLimit()
	{
		StartLevel(Registry.Levels.SACHTA);
		GameObject trolley = Find("trolley");
		WheelCollider wheel = Find("trolley/wheel1").GetComponent<WheelCollider>();
		Type("hit Player0 trolley");
		EngineHost.Run(0.5f);
		// Torque rises 3 a second while pushed: about 1.5 at 0.5 s, capped at 3 by 2 s, and after
		// leave it falls back to about 1.5 in 0.5 s.
		Assert.InRange(wheel.motorTorque, 1.3f, 1.7f);
		EngineHost.Run(1.5f);
		Assert.Equal(3f, wheel.motorTorque);
		Type("leave Player0 trolley");
		EngineHost.Run(0.5f);
		Assert.InRange(wheel.motorTorque, 1.3f, 1.7f);

		// A round each 8 s at radius 2 about its place: an eighth (a chord of 1.53) a second.
		Transform lift = Find("lift-platform").transform;
		Vector3 before = lift.position;
		Type("hit Player0 lift-platform");
		EngineHost.Run(1f);
		// The lift stays 2 from its centre (20, 3, 8) while it moves.
		Assert.InRange(Vector3.Distance(lift.position, new Vector3(20f, 3f, 8f)), 1.99f, 2.01f);
		Assert.InRange(Vector3.Distance(lift.position, before), 1.45f, 1.65f);
		// The player riding the lift is parented to it.
		Assert.Equal(lift, Find("Player0").transform.parent);

		Assert.InRange(Find("barrier-arm").transform.eulerAngles.x, 59f, 61f);
	}

	[Fact]
	public void Barrier_TurnedBelowItsStart_StopsAtTheLowerLimit_AndTurnsFreelyASecondLater()
	{
		StartLevel(Registry.Levels.SACHTA);
		GameObject arm = Find("barrier-arm");
		arm.GetComponent<Rotate>().play = false;
		arm.transform.eulerAngles = new Vector3(-5f, 0f, 0f);
		EngineHost.Step();
		// Below its start the arm is held at 0°, its lower limit.
		Assert.InRange(Mathf.DeltaAngle(0f, arm.transform.eulerAngles.x), -0.1f, 0.1f);
		arm.transform.eulerAngles = new Vector3(30f, 0f, 0f);
		EngineHost.Run(1.1f);
		// A second after being turned away from the limit, the arm's constraints are cleared and
		// it turns freely.
		Assert.Equal(RigidbodyConstraints.None, arm.GetComponent<Rigidbody>().constraints);
	}

	[Fact]
	public void ForestProps_FloorFromTerrainBirdFollowsSquirrelJumps()
	{
		StartLevel(Registry.Levels.MISKAS, 2);

		Mesh floor = Find("forest-floor").GetComponent<MeshFilter>().mesh;
		// One vertex per heightmap sample and two triangles (6 indices) per cell; the 513 build
		// below shows the same rule for a larger heightmap.
		Assert.Equal(33 * 33, floor.vertices.Length);
		Assert.Equal(32 * 32 * 6, floor.triangles.Length);
		Find("Terrain").GetComponent<Terrain>().terrainData.heightmapResolution = 513;
		GameObject big = new GameObject("big-floor", typeof(DrawPlane));
		EngineHost.Step();
		Assert.Equal(513 * 513, big.GetComponent<MeshFilter>().mesh.vertices.Length);

		EngineHost.Run(2f);
		// The bird settles at the point 3 above and 2 behind the player in the player's own space.
		Vector3 wanted = Find("Player2").transform.TransformPoint(0f, 3f, -2f);
		Assert.InRange(Vector3.Distance(Find("bird").transform.position, wanted), 0f, 0.1f);

		Animator squirrel = Find("squirrel").GetComponent<Animator>();
		Type("hit squirrel JumpTrigger");
		// JumpTrigger sets JumpDown but not Grab, and leaving it clears JumpDown.
		Assert.True(squirrel.GetBool("JumpDown"));
		Assert.False(squirrel.GetBool("Grab"));
		Type("leave squirrel JumpTrigger");
		Assert.False(squirrel.GetBool("JumpDown"));
	}

	[Fact]
	public void Butterfly_OnTheZAxis_GoesRoundInItsTime()
	{
		StartLevel(Registry.Levels.MISKAS);
		TestMove1 flight = Find("butterfly").GetComponent<TestMove1>();
		flight.activeAxis = TestMove1.axisEnum.Z;
		flight.timeSec = 4f;
		// A step lets the new axis and period take effect before the start is read.
		EngineHost.Step();
		Vector3 start = flight.transform.position;
		EngineHost.Run(2f);
		// Half the 4 s period puts it about 3 from the start, and the full period brings it back.
		Assert.InRange(Vector3.Distance(start, flight.transform.position), 2.95f, 3.01f);
		EngineHost.Run(2f);
		Assert.InRange(Vector3.Distance(start, flight.transform.position), 0f, 0.05f);
	}

	[Fact]
	public void HouseProps_OnlyTheOverviewCameraIsOnAndTheHandTakesTheBall()
	{
		StartLevel(Registry.Levels.NAMAS);

		Assert.True(Find("cameras/cam-overview").GetComponent<Camera>().enabled);
		Assert.False(Find("cameras/cam-sara").GetComponent<Camera>().enabled);

		// Touching the hand parents the ball to it at local position zero.
		Type("hit Player0/Hand toy-ball");
		Transform ball = Find("toy-ball").transform;
		Assert.Equal(Find("Player0/Hand").transform, ball.parent);
		Assert.Equal(Vector3.zero, ball.localPosition);
	}

	[Fact]
	public void RunningCharacter_SendsItsLegEventsToTheAnimator()
	{
		StartLevel(Registry.Levels.SACHTA);
		Animator model = Find("Player0/Model").GetComponent<Animator>();

		Type("down GUICamera/Canvas/HUD/Right Button");
		// Holding Right, JumpLeg reads 1 at 0.35 s and 0 by 0.65 s.
		EngineHost.Run(0.35f);
		Assert.Equal(1f, model.GetFloat("JumpLeg"));
		EngineHost.Run(0.3f);
		Assert.Equal(0f, model.GetFloat("JumpLeg"));
	}

	[Fact]
	public void LetterSpacing_SpreadsTheShownTitlesLettersAroundTheCentre()
	{
		StartLevel(Registry.Levels.MIESTAS);
		Type("hit Player0 trigger-say-lets-go");
		LetterSpacing spacing = Find("Player0/Canvas/Text").GetComponent<LetterSpacing>();

		// 30 letters at size 40, spacing 10: 4 units a letter, centred, so -58 .. 58.
		VertexHelper verts = Quads(30);
		// With every vertex at zero, the positions read after ModifyMesh are the offsets alone: 29
		// gaps of 4 is 116, so the first letter's first vertex is at −58 and the last letter's
		// last vertex (index 119) at 58.
		spacing.ModifyMesh(verts);
		UIVertex v = new UIVertex();
		verts.PopulateUIVertex(ref v, 0);
		Assert.Equal(-58f, v.position.x, 3);
		verts.PopulateUIVertex(ref v, 29 * 4 + 3);
		Assert.Equal(58f, v.position.x, 3);

		// A mesh with fewer quads than letters moves only the whole quads it has.
		VertexHelper shortMesh = Quads(2);
		shortMesh.AddVert(new UIVertex());
		spacing.ModifyMesh(shortMesh);
		shortMesh.PopulateUIVertex(ref v, 4);
		// Vertex 4 starts the second quad, at −58 + 4 = −54; the odd ninth vertex (index 8) is not
		// part of a whole quad and stays at 0.
		Assert.Equal(-54f, v.position.x, 3);
		shortMesh.PopulateUIVertex(ref v, 8);
		Assert.Equal(0f, v.position.x, 3);
	}

	static VertexHelper Quads(int count)
	{
		// Every vertex is a default UIVertex at the origin, count × 4 in all.
		VertexHelper verts = new VertexHelper();
		for (int i = 0; i < count * 4; i++)
			verts.AddVert(new UIVertex());
		return verts;
	}

	// ---- 25. Debug tools ----

	[Fact]
	public void Reporter_KeepsTheLevelsLogAndTheProfilersWarnings()
	{
		StartLevel(Registry.Levels.MIESTAS);
		Reporter reporter = Find("Debug").GetComponent<Reporter>();

		Type("hit Player0 trigger-say-lets-go");
		// The title trigger writes its SetTitle line into the Reporter's logs.
		Assert.Contains(reporter.logs, l => l.condition.StartsWith("SetTitle HEAD titleId: 2"));

		CodeProfiler.Begin("enemies");
		EngineHost.Step();
		// A Begin without End is reported as a warning on the next frame with stack count 1; after
		// End, only entries added later are checked, and none are new warnings.
		Assert.Contains(reporter.logs, l => l.condition == "Unmatched Begin() and End()? stack count=1" && l.logType == LogType.Warning);
		CodeProfiler.End();
		int count = reporter.logs.Count;
		EngineHost.Step();
		Assert.DoesNotContain(reporter.logs.Skip(count), l => l.condition.StartsWith("Unmatched"));
	}

	[Fact]
	public void CoinManager_SpendsOnlyWhatItHasAndSavesEachChange()
	{
		// CoinManager keeps its total under the "coins" pref.
		PlayerPrefs.SetInt("coins", 30);
		CoinManager coins = new CoinManager();

		// A spend larger than the total fails and leaves the 30 coins untouched; a negative add is
		// refused in the same way.
		Assert.False(coins.UseCoins(50));
		Assert.False(coins.CanUseCoins(31));
		Assert.Equal(30, coins.GetTotalCoins());
		Assert.True(coins.UseCoins(30));
		Assert.Equal(0, PlayerPrefs.GetInt("coins"));
		Assert.False(coins.AddCoins(-1));
		Assert.True(coins.AddCoins(5));
		Assert.Equal(5, PlayerPrefs.GetInt("coins"));
		// A new instance reads the saved total, so each change was written to prefs.
		Assert.Equal(5, new CoinManager().GetTotalCoins());
	}

	[Fact]
	public void CoinManager_DailyStreakGrowsOnNextDaysAndRestartsAfterAGap()
	{
		CoinManager coins = new CoinManager();

		// The first call of a day starts a streak at 1, and a second call on the same day returns
		// 0.
		Assert.Equal(1, coins.GetDay());
		Assert.Equal(0, coins.GetDay());

		SetLastDay(System.DateTime.Now.AddDays(-1), 3);
		// Yesterday with a streak of 3 gives 4; three days back with 4 breaks the streak and it
		// restarts at 1.
		Assert.Equal(4, coins.GetDay());
		SetLastDay(System.DateTime.Now.AddDays(-3), 4);
		Assert.Equal(1, coins.GetDay());
	}

	static void SetLastDay(System.DateTime day, int streak)
	{
		// Writes the last-day date and the streak under the keys GetDay reads.
		PlayerPrefs.SetInt("cons_last_time_year", day.Year);
		PlayerPrefs.SetInt("cons_last_time_month", day.Month);
		PlayerPrefs.SetInt("cons_last_time_day", day.Day);
		PlayerPrefs.SetInt("cons_last_day", streak);
	}
}
