using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The tests' small share of the host: a clean engine and scripts, frames, prefabs.</summary>
static class Scene
{
	/// <summary>The scripts' statics as the game starts with them.</summary>
	static readonly List<(FieldInfo field, object value)> statics = typeof(Player).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToList();

	static readonly HashSet<GameObject> reached = new HashSet<GameObject>();

	/// <summary>The character of a level built as the example builds it; Run then plays its physics.</summary>
	public static GameObject Character;

	/// <summary>A clean engine with the level loaded, and the scripts' statics as at start.</summary>
	public static void New(string level = "")
	{
		Character = null;
		reached.Clear();
		Engine.Reset();
		foreach ((FieldInfo field, object value) s in statics)
			s.field.SetValue(null, s.value);
		Application.LoadLevel(level);
		Engine.Frame(0);
	}

	public static GameObject Make(string name, Action<GameObject> setup) { return Level.Make(name, Vector3.zero, setup); }

	public static T Add<T>(string name, Action<T> set = null) where T : Component
	{
		T made = null;
		Make(name, go => { made = go.AddComponent<T>(); set?.Invoke(made); });
		return made;
	}

	public static GameObject Prefab(string name, params Type[] components)
	{
		GameObject go = Engine.Prefab(name);
		foreach (Type t in components)
			go.AddComponent(t);
		return go;
	}

	/// <summary>Level_01 as the example builds it, with the prefs set first; returns the character.</summary>
	public static GameObject Level01(params (string key, int value)[] prefs)
	{
		New("Level_01");
		foreach ((string key, int value) p in prefs)
			PlayerPrefs.SetInt(p.key, p.value);
		return Character = Level.Build();
	}

	/// <summary>Frames at 50 a second, with the example's physics for a built level.</summary>
	public static void Run(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds * 50); i++)
		{
			Engine.Frame(0.02f);
			if (Character != null)
				Level.Physics(Character, reached);
		}
	}

	public static string Text(GameObject go) { return go.GetComponent<TextMesh>().text; }
}
