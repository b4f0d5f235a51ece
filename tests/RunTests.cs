/*
 * Plays a built Level_01 through Scene.Level01 and Scene.Run, which step the engine and the
 * level's physics in 0.02 s frames, and checks spawning, running speed, scoring, jumping, the
 * camera, the endless track and the flying zones. Prefs given to Start are written after the level
 * is loaded but before it is built, so the scripts see them as they start. Several checks read
 * static state such as PlatformerController.direction, module counters and levelAttributes fields,
 * which Scene.New restores before each test.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Running, the endless track, flying.</summary>
public class RunTests
{
	static GameObject character { get { return Scene.Character; } }

	/// <summary>
	/// Each pair is written with PlayerPrefs.SetInt after the level loads and before the character
	/// is built.
	/// </summary>
	static void Start(params (string key, int value)[] prefs) { Scene.Level01(prefs); }

	static void Play(float seconds) { Scene.Run(seconds); }

	static Vector3 At { get { return character.transform.position; } }

	[Fact]
	public void TheCharacterSpawnsAfterTwoSecondsRunsAndScoresTheDistance()
	{
		Start();
		// At 2.4 s the character is still above y 10 and not running; by 2.8 s its direction is 1
		// and the time scale is 0.8075.
		Play(2.4f);
		Assert.True(At.y > 10);
		Assert.Equal(0, PlatformerController.direction);
		Play(0.4f);
		Assert.Equal(1, PlatformerController.direction);
		Assert.Equal(0.8075f, Time.timeScale, 4);
		Play(6);
		Assert.InRange(At.x, 20, 40);
		// The score is the distance run, rounded: a character at x 27.4 scores 27.
		Assert.Equal(Mathf.Round(At.x), levelAttributes.score);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void JumpThenDoubleJumpInTheAirAndLandingResetsThem()
	{
		Start();
		Play(3.5f);
		PlatformerController controller = Player.controller;
		Assert.True(PlatformerController.grounded);
		// The jump is pressed and released before the second press, so the second press counts as
		// the double jump while airborne.
		Engine.Press("Jump");
		Play(0.1f);
		Assert.True(At.y > 0);
		Engine.Release("Jump");
		Play(0.1f);
		Assert.True(controller.jumped);
		Assert.False(controller.dblJumped);
		Engine.Press("Jump");
		Play(0.02f);
		Assert.True(controller.dblJumped);
		Engine.Release("Jump");
		// Three seconds is enough to land, and landing must clear both the jumped and dblJumped
		// flags.
		Play(3);
		Assert.True(PlatformerController.grounded);
		Assert.False(controller.jumped);
		Assert.False(controller.dblJumped);
	}

	[Theory]
	[InlineData(0, 1.0f)]
	[InlineData(2, 1.05f)]
	[InlineData(3, 1.1f)]
	public void TheScoreGrowsWithUpgrade6AndNeverFallsBack(int level, float multiplier)
	{
		Start(("Upgrade6", level));
		Play(5);
		// The score is the rounded distance times the multiplier, truncated: at x 30 with level 2,
		// 30 × 1.05 = 31.5 gives 31.
		Assert.Equal((int)(Mathf.Round(At.x) * multiplier), levelAttributes.score);
		int score = levelAttributes.score;
		// Moving the character back to x 2 must leave the score as it was.
		character.transform.position = new Vector3(2, 0, 0);
		Play(0.02f);
		Assert.Equal(score, levelAttributes.score);
	}

	[Theory]
	[InlineData(0, 0.85f)]
	[InlineData(1, 1f)]
	public void LevelTimeAndSpeedFollowLevelSpeedAndUpgrade4(int level, float speed)
	{
		Scene.New("Level_01");
		PlayerPrefs.SetInt("Upgrade4", level);
		Level.Make("SpawnPoint", Vector3.zero, go => { });
		Level.Make("Character", Vector3.zero, go => { });
		Scene.Add<levelAttributes>("levelAttributes", l => l.LevelSpeed = 1);
		// A zero-length frame starts the level, so the time scale can be checked before any time
		// passes.
		Engine.Frame(0);
		Assert.Equal(speed, Time.timeScale, 4);
		// Dividing by the expected scale makes the scaled time 125.5 s, which reads as 2 minutes 5
		// seconds.
		Engine.Frame(125.5f / speed);
		Assert.Equal(2, levelAttributes.minutes);
		Assert.Equal(5, levelAttributes.seconds);
	}

	[Fact]
	public void TheCameraWaitsAtTheSpawnPointThenFollows()
	{
		Start();
		Transform camera = GameObject.Find("MainCamera").transform;
		Play(1);
		// The camera holds at the spawn view for the first second, then keeps up to 8 units ahead
		// of the character at the same depth.
		Assert.Equal(new Vector3(0, 2.5f, -21), camera.position);
		Play(8);
		Assert.InRange(camera.position.x - At.x, 0, 8);
		Assert.Equal(-21, camera.position.z, 2);
	}

	[Fact]
	public void TheTrackSpawnsTwoCyclesAndSpeedsUpAfterEach()
	{
		Start();
		List<string> spawned = new List<string>();
		GameObject door = GameObject.Find("Module101");
		// 4000 frames make 80 s; each piece at y 0 is recorded once under its name plus x, and
		// Module101 is looked up at the start and checked every frame.
		for (int i = 0; i < 4000; i++)
		{
			Play(0.02f);
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged").Concat(new[] { door }))
				if (go.GetComponent<module>() != null && go.transform.position.y == 0 && !spawned.Contains(go.name + go.transform.position.x))
					spawned.Add(go.name + go.transform.position.x);
			// Frame 1200 (24 s) is still on the first cycle, and by frame 1500 (30 s) the first
			// cycle is done and the time scale is 0.1 higher.
			if (i == 1200)
				Assert.Equal(0.8075f, Time.timeScale, 4);
			if (i == 1500)
				Assert.Equal(0.9075f, Time.timeScale, 4);
		}
		Assert.Equal(new[] { "Module0", "EasyModule(Clone)20", "Module10160", "AirStartModule(Clone)100", "AirModule(Clone)140", "AirEndModule(Clone)160",
			"EasyModule(Clone)180", "EasyModule(Clone)200", "EasyModule(Clone)220", "EasyModule(Clone)240", "EasyModule(Clone)260", "Module101300",
			"AirStartModule(Clone)340", "AirModule(Clone)380", "AirModule(Clone)400", "AirModule(Clone)420", "AirModule(Clone)440", "AirModule(Clone)460",
			"AirEndModule(Clone)480", "EasyModule(Clone)500" }, spawned);
		Assert.Equal(1.0075f, Time.timeScale, 4);
		Assert.Equal(9, module.groundLevelCount);
		Assert.Equal(9, module.airLevelCount);
		// Pieces more than 65 units behind the character must be gone, except Module101.
		Assert.DoesNotContain(GameObject.FindGameObjectsWithTag("Untagged"), go => go.GetComponent<module>() != null && go != door && go.transform.position.x < At.x - 65);
		float[] backgrounds = GameObject.FindGameObjectsWithTag("BGModule").Select(go => go.transform.position.x).Where(x => x > 0).ToArray();
		// The background pieces right of the origin must lie every 40 units, from 370 to 530.
		Assert.Equal(new float[] { 370, 410, 450, 490, 530 }, backgrounds);
		Assert.Empty(Engine.Errors);
	}

	[Theory]
	[InlineData(0, 1.5f, 0.9f, true)]
	[InlineData(2, 1.4f, 1.4f, false)]
	[InlineData(3, 1.3f, 1.2f, true)]
	public void EachFinishedCycleSpeedsUpOnlyBelowTheCap(int upgrade4, float cap, float before, bool faster)
	{
		Start(("Upgrade4", upgrade4));
		Play(3);
		Assert.Equal(cap, module.MaxTimeScale);
		Time.timeScale = before;
		// Setting SpawnCount to the ground count plus the air count plus 2 makes the next piece
		// the character enters finish a cycle.
		module.SpawnCount = module.groundLevelCount + module.airLevelCount + 2;
		Level.Make("Next", new Vector3(40, 0, 0), go => go.AddComponent<module>()).SendMessage("OnTriggerEnter", character.GetComponent<Collider>());
		// The cycle adds 0.1 only while the time scale is below the cap: with cap 1.3 and 1.2 it
		// becomes 1.3, and with cap 1.4 and 1.4 it stays put; SpawnCount then returns to 0.
		Assert.Equal(faster ? before + 0.1f : before, Time.timeScale, 4);
		Assert.Equal(0, module.SpawnCount);
	}

	[Theory]
	[InlineData(12, "SimpleModule,EasyModule")]
	[InlineData(20, "SimpleModule")]
	[InlineData(26, "HardModule,SimpleModule")]
	[InlineData(36, "HardModule")]
	public void TheSpawnCountSwitchesThePoolOfPieces(int count, string pool)
	{
		Start();
		Play(0.04f);
		module.SpawnCount = count;
		Play(0.02f);
		// The pool is read back as the tags of levelAttributes.SpawnWhat, so the spawn count alone
		// selects which pieces can appear next.
		Assert.Equal(pool, string.Join(",", levelAttributes.SpawnWhat.Select(go => go.tag)));
	}

	[Theory]
	[InlineData(0, 0.6f)]
	[InlineData(3, 0.9f)]
	public void AnAirZoneSwitchesToFlyingWhereJumpClimbsByUpgrade3(int level, float step)
	{
		Start(("Upgrade3", level));
		GameObject bubble = Scene.Prefab("Bubble");
		airModeSwitcher air = Scene.Add<airModeSwitcher>("Air", a => { a.airMode = true; a.AeroBubblePrefab = bubble; });
		airModeSwitcher ground = Scene.Add<airModeSwitcher>("Ground");
		Play(3.5f);
		Time.timeScale = 1;
		// A collider that is not the character's must not switch on air mode, and entering must
		// also spawn the bubble.
		air.SendMessage("OnTriggerEnter", Scene.Make("Rock", go => go.AddComponent<BoxCollider>()).collider);
		Assert.False(PlatformerController.airMode);
		air.SendMessage("OnTriggerEnter", character.GetComponent<Collider>());
		Assert.True(PlatformerController.airMode);
		Assert.NotNull(GameObject.Find("Bubble(Clone)"));
		Engine.Press("Jump");
		Play(0.1f);
		float y = At.y;
		Play(0.02f);
		// The first held-jump frame climbs (6 × step − 1) × 0.02: 0.052 with step 0.6 and 0.088
		// with step 0.9.
		Assert.Equal((6 * step - 1) * 0.02f, At.y - y, 3);
		Play(2);
		y = At.y;
		Play(0.02f);
		// After two seconds the climb settles between 5 and 5.9 units a second, and once the jump
		// is released it falls at 3.9 to 4.9 units a second.
		Assert.InRange((At.y - y) / 0.02f, 5, 5.9f);
		Engine.Release("Jump");
		Play(1);
		y = At.y;
		Play(0.02f);
		Assert.InRange((At.y - y) / 0.02f, -4.9f, -3.9f);
		// The ground switcher ends air mode, and entering the air switcher again after that must
		// leave it off.
		ground.SendMessage("OnTriggerEnter", character.GetComponent<Collider>());
		Assert.False(PlatformerController.airMode);
		air.SendMessage("OnTriggerEnter", character.GetComponent<Collider>());
		Assert.False(PlatformerController.airMode);
	}
}
