/*
 * Covers touch input, animation-driven effects, light areas, texture scrolling, followers, sounds,
 * plants, toggles and gizmos. Each test sets up a scene, advances time with Engine.Frame or
 * Scene.Run, or injects touches with Engine.Touch. It then compares materials, transforms, loaded
 * level names or the recorded Engine.GizmosDrawn list against expected values. System.Linq
 * supplies Select and Count for the gizmo and spark checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Touch input and effects.</summary>
public class EffectTests
{
	[Fact]
	public void ATouchOnAButtonClicksTheNearestOneOnly()
	{
		Scene.New("Menu_Main");
		// The camera at z -10 faces the Play button at the origin, with a second button 5 units
		// behind it linked to Menu_Options.
		Level.Make("MainCamera", new Vector3(0, 0, -10), go => { go.AddComponent<Camera>(); go.AddComponent<TouchRaycast>(); });
		Level.Make("Play", Vector3.zero, go => { go.AddComponent<BoxCollider>(); go.AddComponent<Renderer>(); go.AddComponent<Button>().Link = "Level_01"; });
		Level.Make("Behind", new Vector3(0, 0, 5), go => { go.AddComponent<BoxCollider>(); go.AddComponent<Renderer>(); go.AddComponent<Button>().Link = "Menu_Options"; });
		Engine.Frame(0.02f);
		// A Began touch that hits nothing and an Ended touch on the button both leave the main
		// menu loaded.
		Engine.Touch(new Vector2(10, 10), TouchPhase.Began);
		Engine.Touch(new Vector2(400, 300), TouchPhase.Ended);
		Engine.Frame(0.02f);
		Assert.Equal("Menu_Main", Application.loadedLevelName);
		// A Began touch on the buttons loads Level_01, the nearer one, not Menu_Options from the
		// one behind.
		Engine.Touch(new Vector2(400, 300), TouchPhase.Began);
		Engine.Frame(0.02f);
		Assert.Equal("Level_01", Application.loadedLevelName);
	}

	[Fact]
	public void ATouchMakesTheCharacterJump()
	{
		GameObject hero = Scene.Level01();
		Scene.Run(4);
		// After 4 seconds the hero rests at y 0. A Began touch lifts it above 0.5 within 0.2
		// seconds and leaves touchJump at "still_touched".
		Assert.Equal(0, hero.transform.position.y);
		Engine.Touch(new Vector2(400, 300), TouchPhase.Began);
		Scene.Run(0.2f);
		Assert.True(hero.transform.position.y > 0.5f);
		Assert.Equal("still_touched", Player.controller.touchJump);
	}

	static GameObject Thing(string name, Vector3 at, System.Action<GameObject> setup)
	{
		// The Renderer is added before setup runs, so components added in setup already have one.
		return Level.Make(name, at, go => { go.AddComponent<Renderer>(); setup(go); });
	}

	[Fact]
	public void AnimationsDriveColoursEffectsAndCycles()
	{
		Scene.New("Level_01");
		GameObject door = Scene.Make("Door", go => Level.AddClips(go, 2, "open"));
		ColorOnAnimation light = Thing("Glow", Vector3.zero, go => go.AddComponent<ColorOnAnimation>().mainObject = door).GetComponent<ColorOnAnimation>();
		FX_onAnimation fx = Scene.Make("Sparks", go => { Level.AddClips(go, 5, "spin"); go.AddComponent<FX_onAnimation>().fx = Engine.Prefab("Spark"); }).GetComponent<FX_onAnimation>();
		animationCycleSetup cycle = Scene.Make("Fan", go => { Level.AddClips(go, 1, "turn"); animationCycleSetup a = go.AddComponent<animationCycleSetup>(); a.AnimationName = "turn"; a.firstPause = 0.5f; a.speed = 2; }).GetComponent<animationCycleSetup>();
		Engine.Frame(0.02f);
		// Before the door opens, the light's colour is grey 0.3 with alpha 1.
		Assert.Equal(new Color(0.3f, 0.3f, 0.3f, 1), light.renderer.material.color);
		door.animation.Play("open");
		fx.animation.Play("spin");
		Scene.Run(0.5f);
		// After 0.5 seconds of the 2-second "open" clip, red is expected at 0.3 + 0.7 * 0.24 =
		// 0.468, to three decimals.
		Assert.Equal(0.3f + 0.7f * 0.24f, light.renderer.material.color.r, 3);
		// During the 5-second "spin" clip, only one Spark clone has been made by 0.5 seconds; by
		// the end of the test there are two.
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "Spark(Clone)");
		Assert.True(cycle.animation.IsPlaying("turn"));
		// firstPause 0.5 and speed 2 make the 1-second "turn" clip play at speed 2 by 0.5 seconds.
		// It is stopped 0.6 seconds later and playing again after another 2.5.
		Assert.Equal(2, cycle.animation["turn"].speed);
		Scene.Run(0.6f);
		Assert.False(cycle.animation.isPlaying);
		Scene.Run(2.5f);
		Assert.True(cycle.animation.IsPlaying("turn"));
		Scene.Run(0.6f);
		Assert.Equal(2, GameObject.FindGameObjectsWithTag("Untagged").Count(go => go.name == "Spark(Clone)"));
	}

	[Fact]
	public void ALightAreaSetsTheLightsTargetsWhileThePlayerIsInside()
	{
		Scene.New("Level_01");
		Player.@object = Scene.Make("Character", go => go.AddComponent<BoxCollider>());
		Light lamp = Scene.Make("Sun", go => { go.AddComponent<Light>().intensity = 0.5f; go.AddComponent<LightIntensity>(); }).light;
		LightIntensityArea cave = Scene.Add<LightIntensityArea>("Cave", a => { a.AreaBrightness = 0.1f; a.NewColor = Color.black; });
		// A stay by a non-player collider leaves IntensityTarget at the lamp's 0.5.
		cave.SendMessage("OnTriggerStay", Scene.Make("Rock", go => go.AddComponent<BoxCollider>()).collider);
		Assert.Equal(0.5f, LightIntensity.IntensityTarget);
		// While Player.@object stays, the lamp moves from 0.5 towards 0.1: after 2 seconds it is
		// between 0.2 and 0.35, and red is below 0.5 on its way to black.
		cave.SendMessage("OnTriggerStay", Player.@object.collider);
		Scene.Run(2);
		Assert.InRange(lamp.intensity, 0.2f, 0.35f);
		Assert.True(lamp.color.r < 0.5f);
		// Exit restores the targets to 0.5 and white.
		cave.SendMessage("OnTriggerExit", Player.@object.collider);
		Assert.Equal(0.5f, LightIntensity.IntensityTarget);
		Assert.Equal(Color.white, LightIntensity.ColorTarget);
	}

	[Fact]
	public void TexturesScrollTileAndWobble()
	{
		Scene.New("Level_01");
		Renderer river = Thing("River", Vector3.zero, go => { go.AddComponent<TextureMove>().SpeedHorizontal = 0.5f; }).renderer;
		Renderer wall = Thing("Wall", Vector3.zero, go => { go.transform.localScale = new Vector3(6, 4, 1); TextureRescale t = go.AddComponent<TextureRescale>(); t.ScaleCoeff = 2; t.RescaleY = false; }).renderer;
		Renderer lava = Thing("Lava", Vector3.zero, go => { go.transform.localScale = new Vector3(4, 4, 1); go.AddComponent<Liquid_fx>(); }).renderer;
		Scene.Run(2);
		// After 2 seconds, a horizontal speed of 0.5 gives an offset x of 1; the expected offset
		// is (1, 2).
		Assert.Equal(new Vector2(1, 2), river.material.mainTextureOffset);
		// A 6 by 4 wall with ScaleCoeff 2 and RescaleY false tiles as (6 / 2, 1) = (3, 1).
		Assert.Equal(new Vector2(3, 1), wall.material.mainTextureScale);
		// A 4-unit lava tile wobbles about 2 at time 2: x = (cos(2/3) * 0.1 + 1) * 2 ≈ 2.157 and y
		// = (sin(2/3) * 0.1 + 1) * 2 ≈ 2.124.
		Assert.Equal((Mathf.Cos(2f / 3) * 0.1f + 1) * 2, lava.material.mainTextureScale.x, 4);
		Assert.Equal((Mathf.Sin(2f / 3) * 0.1f + 1) * 2, lava.material.mainTextureScale.y, 4);
	}

	[Fact]
	public void FollowersTrackTheCharacterAndParticlesExpire()
	{
		Scene.New("Level_01");
		GameObject hero = Level.Make("Character", new Vector3(10, 4, 2), go => { });
		GameObject particles = Scene.Add<follow_character_particles>("Dust", f => { f.xoffset = 1; f.yoffset = -1; f.zoffset = 3; f.ZeroPos = true; f.LifeTime = 1; }).gameObject;
		follower bird = Scene.Add<follower>("Bird", f => f.offset = new Vector3(0, 2, 0));
		HeartsDisplay heart = Scene.Make("Heart", go => { go.AddComponent<Renderer>(); go.AddComponent<HeartsDisplay>(); }).GetComponent<HeartsDisplay>();
		LookAtCharacter eye = Level.Make("Eye", new Vector3(10, 0, 0), go => go.AddComponent<LookAtCharacter>()).GetComponent<LookAtCharacter>();
		GameObject smoke = Scene.Add<kill_particles>("Smoke", k => k.LifeTime = 0.5f).gameObject;
		hero.AddComponent<Health>();
		Scene.Run(0.5f);
		// With the hero at (10, 4, 2), offsets (1, -1, 3) and ZeroPos, the dust sits at (11, 3,
		// 0), so z is zeroed rather than 5. The bird adds (0, 2, 0) to reach (10, 6, 2).
		Assert.Equal(new Vector3(11, 3, 0), particles.transform.position);
		Assert.Equal(new Vector3(10, 6, 2), bird.transform.position);
		// Both particle objects survive 0.5 seconds and are gone by 1.02, matching LifeTime 1 and
		// 0.5.
		Assert.True(particles != null && smoke != null);
		Scene.Run(0.52f);
		Assert.True(particles == null && smoke == null);
		// The eye's rotation must match LookRotation from the eye to the hero, with x and y
		// compared to two decimals.
		Quaternion look = Quaternion.LookRotation(hero.transform.position - eye.transform.position);
		Assert.Equal(look.x, eye.transform.rotation.x, 2);
		Assert.Equal(look.y, eye.transform.rotation.y, 2);
	}

	[Fact]
	public void SoundsPlantsAndTogglesReactAsTheirCodeSays()
	{
		Scene.New("Level_01");
		Collider walker = Scene.Make("Walker", go => { go.tag = "Player"; go.AddComponent<BoxCollider>(); }).collider;
		SoundOnCollision bell = Scene.Add<SoundOnCollision>("Bell");
		randomPitch engine = Scene.Make("Engine", go => { go.AddComponent<AudioSource>(); randomPitch r = go.AddComponent<randomPitch>(); r.Low = 0.8f; r.High = 0.9f; }).GetComponent<randomPitch>();
		wavingPlant plant = Scene.Make("Plant", go => { Level.AddClips(go, 1, "idle"); go.AddComponent<wavingPlant>(); }).GetComponent<wavingPlant>();
		GameObject high = Level.Make("High", new Vector3(0, 3, 0), go => { });
		GameObject hidden = Level.Make("Hidden", Vector3.zero, go => { go.transform.parent = high.transform; go.AddComponent<toggle_object>(); });
		GameObject shown = Level.Make("Shown", Vector3.zero, go => { go.transform.parent = Scene.Make("Low", p => { }).transform; go.AddComponent<toggle_object>(); });
		// The SphereCollider is expected before any frame has run.
		Assert.NotNull(bell.GetComponent<SphereCollider>());
		bell.SendMessage("OnTriggerEnter", walker);
		Assert.True(bell.audio.isPlaying);
		// Entering the bell plays it at a pitch between 0.95 and 1.05. The engine's pitch stays
		// within its Low and High of 0.8 and 0.9.
		Assert.InRange(bell.audio.pitch, 0.95f, 1.05f);
		Scene.Run(2);
		Assert.InRange(engine.audio.pitch, 0.8f, 0.9f);
		// The plant's "idle" speed is 1.5 after 2 seconds and 1.995 one frame after the walker
		// enters.
		Assert.Equal(1.5f, plant.animation["idle"].speed, 3);
		plant.SendMessage("OnTriggerEnter", walker);
		Engine.Frame(0.02f);
		Assert.Equal(1.995f, plant.animation["idle"].speed, 3);
		// The toggle under the object at y 3 is deactivated, while the one under the object at the
		// origin stays active.
		Assert.False(hidden.active);
		Assert.True(shown.active);
	}

	[Fact]
	public void GizmosMarkZonesPatrolsAndLinks()
	{
		Scene.New("Level_01");
		GameObject a = Level.Make("A", new Vector3(-2, 0, 0), go => { }), b = Level.Make("B", new Vector3(2, 0, 0), go => { });
		// The gizmos are recorded in the order of these SendMessage calls, so the indices checked
		// below follow that order.
		Scene.Add<switch_timed>("Timed", s => { s.targetObject = a; s.targetObject3 = b; }).SendMessage("OnDrawGizmos");
		Scene.Add<change_dirrection>("Back", c => c.direction = -1).SendMessage("OnDrawGizmos");
		Scene.Add<LightIntensityArea>("Dark", l => l.AreaBrightness = 0.5f).SendMessage("OnDrawGizmos");
		Scene.Add<deathObject>("Pit").SendMessage("OnDrawGizmos");
		Scene.Add<StartLine>("Start").SendMessage("OnDrawGizmos");
		Scene.Add<airModeSwitcher>("Air").SendMessage("OnDrawGizmos");
		// Seven gizmos are expected: two lines, then five cubes.
		Assert.Equal(new[] { "line", "line", "cube", "cube", "cube", "cube", "cube" }, Engine.GizmosDrawn.Select(g => g.shape));
		Assert.Equal(new Color(1, 0, 1, 0.5f), Engine.GizmosDrawn[2].color);
		Assert.Equal(new Color(0.2f, 0.2f, 0.2f, 0.4f), Engine.GizmosDrawn[3].color);
		Assert.Equal(new Vector3(1, 1, 1 / 3f), Engine.GizmosDrawn[4].b);
		Assert.Equal(new Color(0, 0, 1, 0.5f), Engine.GizmosDrawn[6].color);
	}
}
