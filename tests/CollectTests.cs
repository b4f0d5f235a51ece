/*
 * Drives pickups, doors, a chest, patrolling bots and hazards by sending trigger and collision
 * messages with SendMessage. It then checks PlayerPrefs keys, static levelAttributes, Player and
 * PlatformerController fields, animation clips, and whether objects were destroyed. Each test
 * starts from Scene.New or Scene.Level01 and advances time with Engine.Frame or Scene.Run. Timing
 * assertions therefore follow the clip lengths given to Level.AddClips, such as a 0.5-second
 * "collected" or "death" clip. Static fields are read between sends, so the order of messages
 * within a test matters.
 */
using UnityEngine;
using Xunit;

/// <summary>Collecting, enemies, hazards and death.</summary>
public class CollectTests
{
	/// <summary>
	/// Calls Engine.Prefab on every read rather than caching, and is used as the effect prefab for
	/// pickups, doors and bots.
	/// </summary>
	static GameObject fx { get { return Engine.Prefab("fx"); } }

	/// <summary>A plain player for pickups: tagged Player, with a collider and health.</summary>
	static Collider Walker(int health = 1)
	{
		// The CharacterController is the collider returned, and callers pass it as the argument of
		// OnTriggerEnter; health defaults to 1.
		return Scene.Make("Walker", go => { go.tag = "Player"; go.AddComponent<CharacterController>(); go.AddComponent<Health>().health = health; }).collider;
	}

	/// <summary>
	/// Names the object after T, gives it a 0.5-second "collected" clip, adds T and lets set
	/// configure the new component inside the Make callback; a null set is skipped by the ?. call.
	/// </summary>
	static T Pickup<T>(System.Action<T> set = null) where T : Component
	{
		return Scene.Make(typeof(T).Name, go => { Level.AddClips(go, 0.5f, "collected"); set?.Invoke(go.AddComponent<T>()); }).GetComponent<T>();
	}

	/// <summary>
	/// For a coin priced 5, Upgrade2 levels 0, 2 and 3 are expected to add 5, 10 and 15 coins.
	/// </summary>
	[Theory]
	[InlineData(0, 5)]
	[InlineData(2, 10)]
	[InlineData(3, 15)]
	public void ACoinAddsItsPriceOnceWithUpgrade2(int level, int added)
	{
		Scene.New("Level_01");
		PlayerPrefs.SetInt("Upgrade2", level);
		Collider player = Walker();
		collectibleCoins coin = Pickup<collectibleCoins>(c => { c.Price = 5; c.fx_collect = Scene.Prefab("fx"); });
		// A second coin is entered by a collider on an untagged object; because the final total
		// equals one price, that entry must add nothing.
		Scene.Add<collectibleCoins>("Other", c => c.fx_collect = fx).SendMessage("OnTriggerEnter", Scene.Make("Bot", go => go.AddComponent<BoxCollider>()).collider);
		Engine.Frame(0.02f);
		// The same player enters the coin twice, yet the total holds one price, so a repeated
		// entry must not pay again.
		coin.SendMessage("OnTriggerEnter", player);
		coin.SendMessage("OnTriggerEnter", player);
		Assert.Equal(added, levelAttributes.coins);
		Assert.True(coin.animation.IsPlaying("collected"));
		// The coin was still present while its 0.5-second clip played; after 1.02 seconds the
		// destroyed object compares equal to null through Unity's overloaded ==.
		Scene.Run(1.02f);
		Assert.True(coin == null);
	}

	[Fact]
	public void AStarAndAnUpgradePickupAreStored()
	{
		Scene.New("Level_01");
		// AllStars starts at 4 and upgrade 1 is already owned, so the expected values below show
		// one increment and one new upgrade.
		PlayerPrefs.SetInt("AllStars", 4);
		PlayerPrefs.SetInt("Upgrade1", 1);
		Collider player = Walker();
		// The key pattern is "Level_" plus the scene name plus "_Star_" plus the star ID; star 1
		// is marked as stored before any pickup exists.
		PlayerPrefs.SetInt("Level_Level_01_Star_1", 1);
		collctibleStars star = Pickup<collctibleStars>(s => { s.StarID = 2; s.fx_collect = fx; });
		collctibleStars stored = Pickup<collctibleStars>(s => { s.StarID = 1; s.fx_collect = fx; });
		collectibleUpgrade owned = Pickup<collectibleUpgrade>(u => { u.UpgradeNumber = 1; u.fx_collect = fx; });
		collectibleUpgrade bubble = Pickup<collectibleUpgrade>(u => { u.UpgradeNumber = 3; u.fx_collect = fx; u.ToolTip = Engine.Prefab("Tip"); });
		// After a single frame, the pickups whose progress is already saved (star 1 and upgrade 1)
		// are gone without being touched.
		Engine.Frame(0.02f);
		Assert.True(owned == null && stored == null);
		star.SendMessage("OnTriggerEnter", player);
		bubble.SendMessage("OnTriggerEnter", player);
		Engine.Frame(0.02f);
		// Star 2 is stored, AllStars rises from 4 to 5, and Upgrade3 is set to 1. The
		// UpgradeCollected flag is raised, the ToolTip prefab is instantiated as "Tip(Clone)", and
		// both touched pickups are destroyed.
		Assert.Equal(1, PlayerPrefs.GetInt("Level_Level_01_Star_2"));
		Assert.Equal(5, PlayerPrefs.GetInt("AllStars"));
		Assert.Equal(1, PlayerPrefs.GetInt("Upgrade3"));
		Assert.True(levelAttributes.UpgradeCollected);
		Assert.NotNull(GameObject.Find("Tip(Clone)"));
		Assert.True(star == null && bubble == null);
	}

	/// <summary>
	/// Upgrade1 1 with health 1 removes the heart on its first frame. Upgrade1 2 with health 1
	/// heals to 2. Upgrade1 2 with health 2 keeps health at 2 and pays 10 coins instead.
	/// </summary>
	[Theory]
	[InlineData(1, 1, 0, true)]
	[InlineData(2, 1, 0, false)]
	[InlineData(2, 2, 10, false)]
	public void AHeartHealsUpToTheMaxOrGivesTenCoins(int upgrade1, int health, int coins, bool gone)
	{
		// Upgrade1 is handed to Level01 as a pref, so it is in place before the level and the
		// heart are built.
		Collider player = Scene.Level01(("Upgrade1", upgrade1)).collider;
		Player.health.health = health;
		item_heart heart = Pickup<item_heart>(h => { h.fx_collect = fx; h.fx_extra = Engine.Prefab("extra"); });
		Engine.Frame(0.02f);
		Assert.Equal(gone, heart == null);
		// In the removed case there is no heart left to touch, so the test ends here.
		if (gone)
			return;
		heart.SendMessage("OnTriggerEnter", player);
		Assert.Equal(2, Player.CurHealth());
		// 2 - coins / 5 gives a TransferHealth of 2 after healing and 0 in the ten-coin case (2 -
		// 10 / 5).
		Assert.Equal(2 - coins / 5, PlayerPrefs.GetInt("TransferHealth"));
		Assert.Equal(coins, levelAttributes.coins);
	}

	[Fact]
	public void AKeyOpensOneLockedDoorWithShakeAndSound()
	{
		Scene.New("Level_01");
		Collider player = Walker();
		Scene.Make("SpawnPoint", go => { });
		SmoothFollow camera = Scene.Add<SmoothFollow>("MainCamera");
		AudioClip creak = new AudioClip();
		// Each door gets a 0.4-second "open" clip, the shared creak clip, the fx prefab, and a
		// Lock object with a 0.5-second "lock" clip.
		door Make(bool locked) => Scene.Make("Door", go =>
		{
			Level.AddClips(go, 0.4f, "open");
			door d = go.AddComponent<door>();
			d.KeyLocked = locked;
			d.DoorSound = creak;
			d.KeyFX = fx;
			d.Lock = Scene.Make("Lock", l => Level.AddClips(l, 0.5f, "lock"));
		}).GetComponent<door>();
		door first = Make(true), second = Make(true), open = Make(false);
		Engine.Frame(0.02f);
		// The unlocked door's Lock object is destroyed after the first frame.
		Assert.True(open.Lock == null);
		// Without the key, entering a locked door does not start "open".
		first.SendMessage("OnTriggerEnter", player);
		Assert.False(first.animation.IsPlaying("open"));
		Pickup<key>(k => k.fx_collect = fx).SendMessage("OnTriggerEnter", player);
		Assert.True(levelAttributes.HaveKey);
		// The first locked door uses up the key, so HaveKey is false and the second locked door
		// stays shut.
		first.SendMessage("OnTriggerEnter", player);
		second.SendMessage("OnTriggerEnter", player);
		Assert.False(levelAttributes.HaveKey);
		Assert.True(first.animation.IsPlaying("open"));
		Assert.False(second.animation.IsPlaying("open"));
		// Opening shakes the camera until the 0.6-second run below; by then the first door's Lock
		// object has been destroyed.
		Assert.True(camera.Shake);
		Engine.Frame(0.02f);
		// The creak clip appears in Engine.ClipsPlayed one frame after the door opens.
		Assert.Contains(Engine.ClipsPlayed, c => c.clip == creak);
		Scene.Run(0.6f);
		Assert.False(camera.Shake);
		Assert.True(first.Lock == null);
	}

	[Fact]
	public void AChestOpensShowsItsEffectAndGoes()
	{
		Scene.New("Level_01");
		// The chest has a 1-second "open_chest" clip; the Sparkle prefab is expected only after
		// that clip, and the chest is gone about a second later.
		Chest chest = Scene.Make("Chest", go => { Level.AddClips(go, 1, "open_chest"); go.AddComponent<Chest>().fx = Engine.Prefab("Sparkle"); }).GetComponent<Chest>();
		chest.SendMessage("OnTriggerEnter", Walker());
		Assert.True(chest.animation.IsPlaying("open_chest"));
		Scene.Run(1.02f);
		Assert.NotNull(GameObject.Find("Sparkle(Clone)"));
		Scene.Run(1);
		Assert.True(chest == null);
	}

	/// <summary>A bot as a level holds it: root with Bot and Health, a mesh with the clips, a collider child.</summary>
	static Bot Enemy(float x, out BotCollider hitBox)
	{
		// An out parameter cannot be captured in a lambda, so the hit box is held in this local
		// and copied to hitBox after Make returns.
		BotCollider box = null;
		Bot bot = Level.Make("Bot", new Vector3(x, 0, 0), go =>
		{
			go.AddComponent<CharacterController>();
			Bot b = go.AddComponent<Bot>();
			// Patrol targets lie 2 units to either side of the spawn x, on the same line.
			b.targetA = Level.Make("A", new Vector3(x - 2, 0, 0), t => { }).transform;
			b.targetB = Level.Make("B", new Vector3(x + 2, 0, 0), t => { }).transform;
			b.isFlying = true;
			b.mesh = new GameObject("BotMesh");
			b.mesh.transform.parent = go.transform;
			// Every bot clip lasts 0.5 seconds, which sets the 0.48/0.52-second bounds on the
			// bot's removal after death.
			Level.AddClips(b.mesh, 0.5f, "attack1", "attack2", "damage", "death", "walk");
			b.animations = b.mesh.AddComponent<BotAnimations>();
			b.animations.fxAttack1 = b.animations.fxAttack2 = b.animations.fxDeath = fx;
			b.animations.botRoot = go;
			GameObject child = new GameObject("HitBox");
			child.transform.parent = go.transform;
			child.transform.position = go.transform.position;
			box = child.AddComponent<BotCollider>();
			// The hit box shares the root's Health; its value starts at 1 so one stomp kills, and
			// the behind test raises it to 2.
			box.health = go.GetComponent<Health>();
			box.health.health = 1;
			box.controller = b;
		}).GetComponent<Bot>();
		hitBox = box;
		return bot;
	}

	static GameObject Hero(int health)
	{
		// Builds Level_01, sets the hero's health, runs 4 seconds and then forces Time.timeScale
		// to 1, whatever the start-up left it at.
		GameObject character = Scene.Level01();
		Player.health.health = health;
		Scene.Run(4);
		Time.timeScale = 1;
		return character;
	}

	[Fact]
	public void ABotPatrolsHurtsFromAheadAndDiesWhenLandedOn()
	{
		GameObject hero = Hero(3);
		PlatformerController.direction = 0;
		BotCollider box;
		// Direction 0 is set before the bot is placed 5 units ahead of the hero.
		Bot bot = Enemy(hero.transform.position.x + 5, out box);
		float x = bot.transform.position.x;
		Scene.Run(0.4f);
		// After 0.4 seconds the bot is 1 unit further left, compared to two decimals.
		Assert.Equal(x - 1, bot.transform.position.x, 2);
		Scene.Run(2);
		Assert.True(bot.goingLeft);
		Assert.Equal("Enemy", box.tag);
		// A side hit with normal (-1, 0, 0) takes the hero from 3 to 2, clears canHurt and starts
		// "attack1".
		hero.SendMessage("OnControllerColliderHit", new ControllerColliderHit(box.gameObject, new Vector3(-1, 0, 0)));
		Assert.Equal(2, Player.CurHealth());
		Assert.False(PlatformerController.canHurt);
		Assert.True(bot.animations.animation.IsPlaying("attack1"));
		// A second side hit while canHurt is false leaves health at 2. After 2.02 seconds canHurt
		// is true again.
		hero.SendMessage("OnControllerColliderHit", new ControllerColliderHit(box.gameObject, new Vector3(-1, 0, 0)));
		Assert.Equal(2, Player.CurHealth());
		Scene.Run(2.02f);
		Assert.True(PlatformerController.canHurt);
		// A hit with an upward normal counts as a stomp: the hero wants to jump, the bot plays
		// "death" and coins become 25.
		hero.SendMessage("OnControllerColliderHit", new ControllerColliderHit(box.gameObject, Vector3.up));
		Assert.True(Player.controller.wantToJump);
		Assert.True(bot.animations.animation.IsPlaying("death"));
		Assert.Equal(25, levelAttributes.coins);
		// The bot is still present 0.48 seconds after death and gone by 0.52, around its
		// 0.5-second death clip.
		Scene.Run(0.48f);
		Assert.True(bot != null);
		Scene.Run(0.04f);
		Assert.True(bot == null);
		Scene.Run(1);
		// Killing a bot does not finish the level.
		Assert.False(levelAttributes.levelFinished);
	}

	[Fact]
	public void ABotHitFromBehindIsHurtAndTheHeroBounces()
	{
		GameObject hero = Hero(1);
		BotCollider box;
		// The bot is placed 1 unit behind the hero, and the normal (1, 0, 0) below hits it from
		// that side.
		Bot bot = Enemy(hero.transform.position.x - 1, out box);
		box.health.health = 2;
		Engine.Frame(0.02f);
		hero.SendMessage("OnControllerColliderHit", new ControllerColliderHit(box.gameObject, new Vector3(1, 0, 0)));
		// The bot's health drops from 2 to 1 and "damage" plays, while the hero's health stays at
		// 1.
		Assert.Equal(1, box.health.health);
		Assert.True(bot.animations.animation.IsPlaying("damage"));
		Assert.Equal(1, Player.CurHealth());
		float y = hero.transform.position.y;
		Engine.Frame(0.02f);
		// One frame later the hero is higher without wantToJump, so the bounce does not come from
		// the jump flag.
		Assert.True(hero.transform.position.y > y);
		Assert.False(Player.controller.wantToJump);
		// DamageBot on the mesh keeps its own health of 2: the first Damage(1) plays "damage" and
		// the second plays "death".
		DamageBot damage = bot.animations.gameObject.AddComponent<DamageBot>();
		damage.animations = bot.animations;
		damage.health = 2;
		damage.SendMessage("Damage", 1);
		Assert.True(bot.animations.animation.IsPlaying("damage"));
		damage.SendMessage("Damage", 1);
		Assert.True(bot.animations.animation.IsPlaying("death"));
	}

	[Fact]
	public void SpikesHurtWhileInsideWithTheEffectThrottledAndDeathFinishesTheLevel()
	{
		GameObject hero = Hero(2);
		spikes spike = Scene.Make("Spikes", go => { Level.AddClips(go, 1, "act"); go.AddComponent<spikes>().fx = Engine.Prefab("Blood"); }).GetComponent<spikes>();
		// Two OnTriggerStay calls in the same frame cost one health (2 to 1) and spawn only one
		// Blood clone.
		spike.SendMessage("OnTriggerStay", hero.collider);
		spike.SendMessage("OnTriggerStay", hero.collider);
		Engine.Frame(0.02f);
		Assert.Equal(1, Player.CurHealth());
		Assert.True(spike.animation.IsPlaying("act"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Untagged"), go => go.name == "Blood(Clone)");
		Scene.Run(2.02f);
		// After 2.02 seconds the spikes can hurt again, taking health to 0 and starting the player
		// mesh's "death" clip.
		spike.SendMessage("OnTriggerStay", hero.collider);
		Assert.Equal(0, Player.CurHealth());
		Assert.True(Player.controller.mesh.animation.IsPlaying("death"));
		// levelFinished is still false 0.98 seconds after the death and true by 1.02.
		Scene.Run(0.98f);
		Assert.False(levelAttributes.levelFinished);
		Scene.Run(0.04f);
		Assert.True(levelAttributes.levelFinished);
	}

	[Fact]
	public void AKillHazardHurtsOnceAndBouncesASurvivorWhileOthersHurtInside()
	{
		GameObject hero = Hero(3);
		deathObject kill = Scene.Add<deathObject>("Pit", d => d.fx = fx);
		deathObject lava = Scene.Add<deathObject>("Lava", d => { d.fx = fx; d.kill = false; });
		// A kill hazard takes one health on entry (3 to 2), sets onJumpPlatform and clears
		// notInTrigger; 0.42 seconds later notInTrigger is back and the hero is above y 0.5.
		kill.SendMessage("OnTriggerEnter", hero.collider);
		Assert.Equal(2, Player.CurHealth());
		Assert.True(Player.controller.onJumpPlatform);
		Assert.False(Player.controller.notInTrigger);
		Scene.Run(0.42f);
		Assert.True(Player.controller.notInTrigger);
		Assert.True(hero.transform.position.y > 0.5f);
		// canHurt is forced true so the lava checks do not depend on the timing of the pit hit.
		PlatformerController.canHurt = true;
		// With kill false, entering lava costs nothing and each OnTriggerStay costs one health (2
		// to 1).
		lava.SendMessage("OnTriggerEnter", hero.collider);
		Assert.Equal(2, Player.CurHealth());
		lava.SendMessage("OnTriggerStay", hero.collider);
		Assert.Equal(1, Player.CurHealth());
	}
}
