using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The start: one run of Level_01 at 50 frames a second. Arguments: the seconds to run, then the
/// times (seconds) at which Jump is pressed; each press is held for 0.2 s.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		List<float> times = new List<float>();
		foreach (string arg in args)
		{
			float t;
			if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out t) || t < 0)
			{
				Console.WriteLine("usage: dotnet run --project example -- SECONDS [JUMP_TIME ...]   e.g. -- 30 4 9.5");
				return 1;
			}
			times.Add(t);
		}
		// With no arguments the run lasts 30 seconds with no jumps. Otherwise the first value is
		// the run length and the rest are press times.
		if (times.Count == 0)
			times.Add(30);
		float seconds = times[0];
		times.RemoveAt(0);

		Engine.Reset();
		Application.LoadLevel("Level_01");
		Engine.Frame(0);
		GameObject character = Level.Build();
		GameObject spawnPoint = GameObject.Find("SpawnPoint");
		HashSet<GameObject> reached = new HashSet<GameObject>();
		HashSet<GameObject> spawned = new HashSet<GameObject>();
		Vector3 door = GameObject.Find("Module101").transform.position;
		float lastScale = 0, highest = 0;
		// The rate is fixed at 50 frames a second, so 30 seconds gives 1500 frames of 0.02 s.
		for (int frame = 1; frame <= Math.Round(seconds * 50); frame++)
		{
			float now = frame / 50f;
			foreach (float t in times)
			{
				// A press lands on the frame within 0.01 s of its time, so 9.5 s is frame 475. The
				// release comes 10 frames (0.2 s) later.
				if (Math.Abs(now - t) < 0.01f)
				{
					Engine.Press("Jump");
					Console.WriteLine("{0,6:F2}s  Jump pressed at x {1:F1}", now, character.transform.position.x);
				}
				if (Math.Abs(now - t - 0.2f) < 0.01f)
					Engine.Release("Jump");
			}
			Engine.Frame(0.02f);
			Level.Physics(character, reached);
			if (GameObject.Find("Character") != null && levelAttributes.score > 0)
				highest = Math.Max(highest, character.transform.position.y);
			foreach (GameObject go in GameObject.FindGameObjectsWithTag("Untagged").Concat(GameObject.FindGameObjectsWithTag("BGModule")))
				if (go.GetComponent<module>() != null && go.name.EndsWith("(Clone)") && spawned.Add(go))
					Console.WriteLine("{0,6:F2}s  spawned {1} at x {2}", now, go.name.Replace("(Clone)", ""), go.transform.position.x);
			GameObject doorModule = GameObject.Find("Module101");
			if (doorModule != null && doorModule.transform.position != door)
			{
				door = doorModule.transform.position;
				Console.WriteLine("{0,6:F2}s  moved door module Module101 to x {1}", now, door.x);
			}
			// lastScale starts at 0, so the first frame reports the time scale unless that scale
			// is 0.
			if (Time.timeScale != lastScale)
			{
				lastScale = Time.timeScale;
				Console.WriteLine("{0,6:F2}s  time scale {1:F4}", now, lastScale);
			}
		}
		Console.WriteLine("distance {0:F1}, score {1}, coins {2}, level time {3}:{4:D2}, health {5}, time scale {6:F4}",
			character.transform.position.x - spawnPoint.transform.position.x, levelAttributes.score, levelAttributes.coins,
			levelAttributes.minutes, levelAttributes.seconds, Player.CurHealth(), Time.timeScale);
		Console.WriteLine("highest jump {0:F2} units above the ground", highest);
		foreach (Exception e in Engine.Errors)
			Console.WriteLine("error: " + e.Message);
		return Engine.Errors.Count == 0 ? 0 : 1;
	}
}
