/*
 * Exercises level devices: a jump pad, a moving platform, a sinking lift, a destructible wall,
 * plain and timed switches, a direction zone, a checkpoint, the start line, a sign, an animation
 * trigger, the tutorial flag and wind. Each test builds its objects with Scene and Level helpers
 * and drives them with SendMessage. It then advances time with Engine.Frame or Scene.Run and reads
 * animation state, transforms, PlayerPrefs and static levelAttributes or PlatformerController
 * fields. Clip lengths passed to Clips decide when the delayed assertions must hold.
 */
using UnityEngine;
using Xunit;

/// <summary>Level devices.</summary>
public class DeviceTests
{
	/// <summary>
	/// Calls Engine.Prefab on every read; used as the effect prefab for the pad, the checkpoint
	/// text and similar fields.
	/// </summary>
	static GameObject fx { get { return Engine.Prefab("fx"); } }

	/// <summary>
	/// Creates a named object whose clips all share the given length, e.g. three 2-second "open"
	/// doors in the switch test.
	/// </summary>
	static GameObject Clips(string name, float length, params string[] clips)
	{
		return Scene.Make(name, go => Level.AddClips(go, length, clips));
	}

	static GameObject Hero()
	{
		// Builds Level_01, runs 4 seconds and forces Time.timeScale to 1, so the tests below start
		// with a character already standing.
		GameObject hero = Scene.Level01();
		Scene.Run(4);
		Time.timeScale = 1;
		return hero;
	}

	[Fact]
	public void AJumpPadLaunchesTheCharacterAndGivesTheDoubleJumpBackLater()
	{
		GameObject hero = Hero();
		// The pad has force 6 and a mesh with 0.2-second "push" and "idle" clips.
		jumpPlatform pad = Scene.Add<jumpPlatform>("Pad", p => { p.force = 6; p.fx = fx; p.AnimatedMesh = Clips("PadMesh", 0.2f, "push", "idle"); });
		Engine.Frame(0.02f);
		pad.SendMessage("OnTriggerEnter", hero.collider);
		Assert.True(pad.AnimatedMesh.animation.IsPlaying("push"));
		// After 0.3 seconds the hero is above y 2.
		Scene.Run(0.3f);
		Assert.True(hero.transform.position.y > 2);
		// Leaving the pad sets notInTrigger and marks the double jump as used. About 0.62 seconds
		// later dblJumped is cleared and the mesh is back on "idle".
		pad.SendMessage("OnTriggerExit", hero.collider);
		Assert.True(Player.controller.notInTrigger);
		Assert.True(Player.controller.dblJumped);
		Scene.Run(0.62f);
		Assert.False(Player.controller.dblJumped);
		Assert.True(pad.AnimatedMesh.animation.IsPlaying("idle"));
	}

	[Fact]
	public void AMovingPlatformIsLaunchedCarriesThePlayerAndIsResetAfterADeath()
	{
		GameObject hero = Hero();
		// Direction 0 is set before the platform is built.
		PlatformerController.direction = 0;
		Vector3 start = hero.transform.position;
		movingPlatform platform = Level.Make("Platform", Vector3.zero, go =>
		{
			movingPlatform m = go.AddComponent<movingPlatform>();
			// Targets sit at the hero's start and 10 units to its right; with speed 1 and launched
			// false, the platform only moves after the trigger below.
			m.targetA = Level.Make("A", start, t => { });
			m.targetB = Level.Make("B", start + new Vector3(10, 0, 0), t => { });
			m.AnimatedMesh = Clips("PlatformMesh", 1, "MeshAnimation");
			m.speed = 1;
			m.launched = false;
			m.Restartable = true;
			go.AddComponent<movingPlatformCollider>();
		}).GetComponent<movingPlatform>();
		// The trigger launches the platform when the hero enters it. After 5 seconds the platform
		// is 5 units past the start x, to one decimal.
		Scene.Add<MovingPlatformTrigger>("Trigger", t => t.Platform = platform.gameObject).SendMessage("OnTriggerEnter", hero.collider);
		Scene.Run(5);
		Assert.Equal(start.x + 5, platform.transform.position.x, 1);
		// The hero is placed on the platform. After a second of OnTriggerStay it shares the
		// platform's x, to zero decimals, and is more than 6 units past its start.
		hero.transform.position = platform.transform.position;
		platform.SendMessage("OnTriggerStay", hero.collider);
		Scene.Run(1);
		Assert.Equal(platform.transform.position.x, hero.transform.position.x, 0);
		Assert.True(hero.transform.position.x > start.x + 6);
		// With the static obstacle.hitObstacle flag set, the next stay detaches the hero, so its
		// parent is null.
		obstacle.hitObstacle = true;
		platform.SendMessage("OnTriggerStay", hero.collider);
		Assert.Null(hero.transform.parent);
		// Health 0 and a 2.1-second run leave the platform unlaunched and back at the start x, as
		// Restartable is true.
		Player.health.health = 0;
		Scene.Run(2.1f);
		Assert.False(platform.launched);
		Assert.Equal(start.x, platform.transform.position.x, 3);
	}

	[Fact]
	public void ASinkingPlatformCarriesThePlayerDownAndRisesWhenLeft()
	{
		// The rider has only a BoxCollider and the Player tag, so no player controller moves it on
		// its own.
		GameObject rider = Scene.Make("Rider", go => { go.tag = "Player"; go.AddComponent<BoxCollider>(); });
		Up_n_Down lift = Level.Make("Lift", new Vector3(0, 4, 0), go => go.AddComponent<Up_n_Down>()).GetComponent<Up_n_Down>();
		Engine.Frame(0.02f);
		// While the rider stays, the lift starting at y 4 sinks to between 1.89 and 2 in one
		// second.
		lift.SendMessage("OnTriggerStay", rider.collider);
		Scene.Run(1);
		Assert.InRange(lift.transform.position.y, 1.89f, 2);
		// The rider follows the lift and keeps its 4-unit offset below it (it started at y 0).
		Assert.Equal(lift.transform.position.y - 4, rider.transform.position.y, 3);
		lift.SendMessage("OnTriggerExit", rider.collider);
		Scene.Run(0.2f);
		// A quick enter and exit after leaving must not keep the lift down: a second later it is
		// back between y 4 and 4.1 and the rider is detached.
		lift.SendMessage("OnTriggerEnter", rider.collider);
		lift.SendMessage("OnTriggerExit", rider.collider);
		Scene.Run(1);
		Assert.InRange(lift.transform.position.y, 4, 4.1f);
		Assert.Null(rider.transform.parent);
	}

	[Fact]
	public void AnObstacleIsSmashedOnlyByADoubleJumpAfterAPlainEntry()
	{
		GameObject hero = Hero();
		GameObject sound = Engine.Prefab("Crash");
		Obstacle_destructable wall = Scene.Make("Wall", go => { Level.AddClips(go, 1, "smash"); Obstacle_destructable o = go.AddComponent<Obstacle_destructable>(); o.AnimationName = "smash"; o.SoundFx = sound; }).GetComponent<Obstacle_destructable>();
		// An entry made while dblJumped is true leaves the wall intact, even on a following stay.
		Player.controller.dblJumped = true;
		wall.SendMessage("OnTriggerEnter", hero.collider);
		wall.SendMessage("OnTriggerStay", hero.collider);
		Assert.False(wall.animation.isPlaying);
		// A plain entry followed by a plain stay also leaves it intact.
		Player.controller.dblJumped = false;
		wall.SendMessage("OnTriggerEnter", hero.collider);
		wall.SendMessage("OnTriggerStay", hero.collider);
		Assert.False(wall.animation.isPlaying);
		// After the plain entry, a stay with dblJumped true plays "smash" and instantiates the
		// Crash prefab.
		Player.controller.dblJumped = true;
		wall.SendMessage("OnTriggerStay", hero.collider);
		Assert.True(wall.animation.IsPlaying("smash"));
		Assert.NotNull(GameObject.Find("Crash(Clone)"));
	}

	[Fact]
	public void TheSwitchOpensItsDoorsOnEAFifthOfASecondApartOnce()
	{
		Scene.New("Level_01");
		GameObject[] doors = { Clips("D1", 2, "open"), Clips("D2", 2, "open"), Clips("D3", 2, "open") };
		// targetObject3 is left unset, and the third door is wired to targetObject4.
		@switch lever = Scene.Add<@switch>("Switch", s => { s.switchObject = Clips("Lever", 1, "switch_animation"); s.targetObject = doors[0]; s.targetObject2 = doors[1]; s.targetObject4 = doors[2]; });
		// Pressing "e" before any OnTriggerEnter opens nothing.
		Engine.Press("e");
		Engine.Frame(0.02f);
		Assert.False(doors[0].animation.isPlaying);
		lever.SendMessage("OnTriggerEnter");
		Engine.Press("e");
		Engine.Frame(0.02f);
		// Once the switch has been entered, "e" opens the first door at once; the second opens 0.2
		// seconds later and the third 0.2 seconds after that.
		Assert.True(doors[0].animation.IsPlaying("open"));
		Assert.False(doors[1].animation.isPlaying);
		Scene.Run(0.2f);
		Assert.True(doors[1].animation.IsPlaying("open"));
		Assert.False(doors[2].animation.isPlaying);
		Scene.Run(0.2f);
		Assert.True(doors[2].animation.IsPlaying("open"));
	}

	[Fact]
	public void TheTimedSwitchOpensThenClosesAfterTimerSeconds()
	{
		Scene.New("Level_01");
		GameObject[] doors = { Clips("D1", 1, "open"), Clips("D2", 1, "open") };
		switch_timed plate = Scene.Make("Plate", go =>
		{
			go.AddComponent<AudioSource>();
			switch_timed s = go.AddComponent<switch_timed>();
			s.switchObject = Clips("Lever", 1, "switch_timed_animation");
			s.targetObject = doors[0];
			s.targetObject2 = doors[1];
			// timer is 2 seconds, and the doors' clips last 1 second.
			s.timer = 2;
		}).GetComponent<switch_timed>();
		// A stay opens the first door at once and the second by 0.22 seconds.
		plate.SendMessage("OnTriggerStay");
		Assert.True(doors[0].animation.IsPlaying("open"));
		Scene.Run(0.22f);
		Assert.True(doors[1].animation.IsPlaying("open"));
		// 1.1 seconds after exit, the plate's audio is playing and the lever clip runs backwards
		// at speed -0.5.
		plate.SendMessage("OnTriggerExit");
		Scene.Run(1.1f);
		Assert.True(plate.audio.isPlaying);
		Assert.Equal(-0.5f, plate.switchObject.animation["switch_timed_animation"].speed);
		// Two seconds later the first door's "open" clip is still playing at negative speed
		// (closing) and the audio has stopped.
		Scene.Run(2);
		AnimationState closing = doors[0].animation["open"];
		Assert.True(closing.speed < 0 && doors[0].animation.isPlaying);
		Assert.False(plate.audio.isPlaying);
	}

	[Fact]
	public void ADirectionZoneTurnsTheRunnerAndACheckpointMovesTheSpawnPoint()
	{
		GameObject hero = Hero();
		// Direction -1 with speed 2; after 0.6 seconds the static PlatformerController.direction
		// is -1.
		change_dirrection turn = Scene.Add<change_dirrection>("Turn", c => { c.direction = -1; c.speed = 2; });
		turn.SendMessage("OnTriggerEnter", hero.collider);
		Scene.Run(0.6f);
		Assert.Equal(-1, PlatformerController.direction);
		GameObject old = GameObject.Find("SpawnPoint");
		// The checkpoint sits at z 5, but the new SpawnPoint is expected at (30, 2, 0), with z
		// dropped to 0.
		Checkpoint flag = Level.Make("Checkpoint", new Vector3(30, 2, 5), go =>
		{
			Checkpoint c = go.AddComponent<Checkpoint>();
			c.NewPoint = Engine.Prefab("Point");
			c.TextFX = fx;
			c.AnimatedMesh = Clips("Flag", 0.5f, "flag_start", "flag_idle");
			// flag_idle loops, so it is still playing after the 0.5-second flag_start clip and the
			// 1.02-second run.
			c.AnimatedMesh.animation["flag_idle"].wrapMode = WrapMode.Loop;
		}).GetComponent<Checkpoint>();
		flag.SendMessage("OnTriggerEnter", hero.collider);
		Scene.Run(1.02f);
		Assert.True(old == null);
		Assert.Equal(new Vector3(30, 2, 0), GameObject.Find("SpawnPoint").transform.position);
		Assert.True(flag.AnimatedMesh.animation.IsPlaying("flag_idle"));
		// A second entry of the same checkpoint must not add a spawn point: exactly one SpawnPoint
		// remains.
		flag.SendMessage("OnTriggerEnter", hero.collider);
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "SpawnPoint");
		// With the hero moved to x 50, the score after a frame equals the rounded x, here 50.
		hero.transform.position = new Vector3(50, 0, 0);
		Scene.Run(0.02f);
		Assert.Equal(Mathf.Round(hero.transform.position.x), levelAttributes.score);
		Assert.Empty(Engine.Errors);
	}

	[Fact]
	public void TheStartLineCountsDownAndOpensAfterFourSeconds()
	{
		Scene.New("Level_01");
		GameObject box = Scene.Make("Box", go => go.AddComponent<BoxCollider>());
		GameObject countdown = Clips("Countdown", 5, "count");
		StartLine line = Scene.Add<StartLine>("StartLine", s => { s.CountDownObject = countdown; s.CollisionBox = box; });
		// The first OnTriggerEnter comes 1.5 seconds in; the duplicate entry must not restart the
		// 5-second "count" clip.
		Scene.Run(1.5f);
		line.SendMessage("OnTriggerEnter");
		line.SendMessage("OnTriggerEnter");
		Assert.True(countdown.animation.IsPlaying("count"));
		// The CollisionBox still exists 3.98 seconds after entry and is destroyed by 4.02. Then
		// startTime is 5 and the static StartTimer is true.
		Scene.Run(3.98f);
		Assert.True(box != null);
		Scene.Run(0.04f);
		Assert.True(box == null);
		Assert.Equal(5, levelAttributes.startTime);
		Assert.True(StartLine.StartTimer);
	}

	[Fact]
	public void ASignShowsItsTooltipAndGoesAfterItsEndClip()
	{
		Scene.New("Level_01");
		// VolSound 0.5 is expected to reach the sign's AudioSource volume on entry.
		levelAttributes.VolSound = 0.5f;
		Texture tip = new Texture();
		Collider walker = Scene.Make("Walker", go => { go.tag = "Player"; go.AddComponent<BoxCollider>(); }).collider;
		ToolTips sign = Scene.Make("Sign", go => { go.AddComponent<AudioSource>(); Level.AddClips(go, 0.5f, "start", "end"); ToolTips t = go.AddComponent<ToolTips>(); t.TooltipImg = tip; t.destroyable = true; t.TooltipMesh = Scene.Make("Tip", m => m.AddComponent<Renderer>()); }).GetComponent<ToolTips>();
		Engine.Frame(0.02f);
		// The tooltip renderer is hidden after the first frame and shown with TooltipImg as its
		// main texture once the walker enters.
		Assert.False(sign.TooltipMesh.renderer.enabled);
		sign.SendMessage("OnTriggerEnter", walker);
		Assert.True(sign.TooltipMesh.renderer.enabled);
		Assert.Equal(tip, sign.TooltipMesh.renderer.material.mainTexture);
		Assert.Equal(0.5f, sign.audio.volume);
		// Exit plays the 0.5-second "end" clip; 0.52 seconds later the renderer is hidden and,
		// since destroyable is true, the sign is destroyed.
		sign.SendMessage("OnTriggerExit", walker);
		Assert.True(sign.animation.IsPlaying("end"));
		Scene.Run(0.52f);
		Assert.False(sign.TooltipMesh.renderer.enabled);
		Assert.True(sign == null);
	}

	[Fact]
	public void TriggersStartAnimationsMarkTheTutorialAndTheWindBlowsNearThePlayer()
	{
		Scene.New("Level_01");
		Collider walker = Scene.Make("Character", go => { go.tag = "Player"; go.AddComponent<BoxCollider>(); }).collider;
		Collider rock = Scene.Make("Rock", go => go.AddComponent<BoxCollider>()).collider;
		StartAnimationOnTrigger bridge = Scene.Make("Bridge", go => { go.AddComponent<AudioSource>(); Level.AddClips(go, 1, "fall"); StartAnimationOnTrigger s = go.AddComponent<StartAnimationOnTrigger>(); s.pause = 0.5f; s.AnimationName = "fall"; }).GetComponent<StartAnimationOnTrigger>();
		SetCompleteTutorial tutorial = Scene.Add<SetCompleteTutorial>("Tutorial");
		WindGenerator near = Scene.Add<WindGenerator>("Near", w => { w.Wind = Engine.Prefab("Wind"); w.Pause = 1; });
		Level.Make("Far", new Vector3(60, 0, 0), go => go.AddComponent<WindGenerator>().Wind = Engine.Prefab("Wind"));
		// The untagged rock leaves Tutorial at 0; the Player-tagged walker sets it to 1.
		tutorial.SendMessage("OnTriggerEnter", rock);
		Assert.Equal(0, PlayerPrefs.GetInt("Tutorial"));
		tutorial.SendMessage("OnTriggerEnter", walker);
		Assert.Equal(1, PlayerPrefs.GetInt("Tutorial"));
		// With pause 0.5, "fall" and its sound have not started by 0.48 seconds and have started
		// by 0.52; a second later the bridge has been destroyed.
		bridge.SendMessage("OnTriggerEnter", walker);
		Scene.Run(0.48f);
		Assert.False(bridge.animation.isPlaying);
		Scene.Run(0.04f);
		Assert.True(bridge.animation.IsPlaying("fall") && bridge.audio.isPlaying);
		Scene.Run(1);
		Assert.True(bridge == null);
		// Expects exactly two Wind clones by now, the first with x between -30 and -1 and z
		// between 2 and 9.
		GameObject[] winds = System.Array.FindAll(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "Wind(Clone)");
		Assert.Equal(2, winds.Length);
		Assert.InRange(winds[0].transform.position.x, -30, -1);
		Assert.InRange(winds[0].transform.position.z, 2, 9);
	}
}
