using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The host's part for Level_01, as Unity would load the scene: the objects that the level's
/// scripts look up by name and tag, with their Inspector values. No game logic of its own.
/// </summary>
public static class Level
{
	public static readonly string[] Clips = { "jump", "jump2", "dbl_jump", "falling", "landing", "taking_damage", "falling2", "idle", "walk", "fly_down", "death" };
	static readonly string[] Templates = { "EasyModule", "SimpleModule", "HardModule", "AirStartModule", "AirModule", "AirEndModule", "BGModule" };

	/// <summary>Builds an object as a scene loads it: inactive, components added and set, then active.</summary>
	public static GameObject Make(string name, Vector3 position, Action<GameObject> setup)
	{
		GameObject go = new GameObject(name);
		go.active = false;
		go.transform.position = position;
		setup(go);
		go.active = true;
		return go;
	}

	public static void AddClips(GameObject go, float length, params string[] names)
	{
		Animation animation = go.GetComponent<Animation>() ?? go.AddComponent<Animation>();
		foreach (string clip in names)
			animation.AddClip(new AnimationClip(length), clip);
	}

	/// <summary>Builds the loaded level; returns the character.</summary>
	public static GameObject Build()
	{
		GameObject fx = Engine.Prefab("fx");
		Make("SpawnPoint", Vector3.zero, go => go.AddComponent<SpamnpointGizmo>());
		GameObject mesh = null;
		GameObject character = Make("Character", Vector3.zero, go =>
		{
			go.tag = "Player";
			go.AddComponent<CharacterController>();
			go.AddComponent<Player>().GetComponent<Health>().health = 1;
			mesh = new GameObject("mesh");
			mesh.transform.parent = go.transform;
			AddClips(mesh, 1, Clips);
			mesh.AddComponent<AudioSource>();
			PlatformerPlayerAnimation animations = mesh.AddComponent<PlatformerPlayerAnimation>();
			animations.fx_landing = animations.fx_highJump = animations.fx_dbljump = fx;
			PlatformerController controller = go.GetComponent<PlatformerController>();
			controller.animations = animations;
			controller.mesh = controller.animatedMesh = mesh;
		});
		Make("MainCamera", Vector3.zero, go => { go.AddComponent<Camera>(); go.AddComponent<SmoothFollow>(); });
		Make("levelAttributes", new Vector3(100000, -100, 0), go =>
		{
			levelAttributes level = go.AddComponent<levelAttributes>();
			level.ScoreScreen = Engine.Prefab("ScoreScreen");
			level.PauseScreen = Engine.Prefab("PauseScreen");
		});
		Make("Module", Vector3.zero, go => go.AddComponent<module>());
		foreach (string tag in Templates)
			Make(tag, new Vector3(0, -100, 0), go => { go.tag = tag; go.AddComponent<module>(); });
		Make("Module101", new Vector3(0, -100, 0), go => go.AddComponent<module>().ThisIsDoorModule = true);
		return character;
	}

	/// <summary>
	/// Plays physics for one step: the character stands on the ground at y 0 (isGrounded and a
	/// contact with the nearest module), and each ground module it reaches gets OnTriggerEnter once per entry.
	/// </summary>
	public static void Physics(GameObject character, HashSet<GameObject> reached)
	{
		CharacterController controller = character.GetComponent<CharacterController>();
		Vector3 p = character.transform.position;
		GameObject under = null;
		foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged"))
			if (go.GetComponent<module>() != null && go.transform.position.y == 0)
			{
				float dx = Mathf.Abs(go.transform.position.x - p.x);
				if (under == null || dx < Mathf.Abs(under.transform.position.x - p.x))
					under = go;
				if (dx > 10)
					reached.Remove(go);
				else if (p.y < 10 && reached.Add(go))
					go.SendMessage("OnTriggerEnter", controller);
			}
		controller.isGrounded = p.y <= 0 && under != null;
		if (controller.isGrounded)
		{
			character.transform.position = new Vector3(p.x, 0, p.z);
			character.SendMessage("OnControllerColliderHit", new ControllerColliderHit(under, Vector3.up));
		}
	}
}
