// Stand-in for the Unity engine (see README.md): time, saved preferences, levels, input, the
// immediate-mode GUI and gizmos, as the scripts in src/ call them. Engine.cs drives them.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static double now;
		internal static double sinceLoad;

		/// <summary>The last frame's seconds times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)now; } }
		public static float timeSinceLevelLoad { get { return (float)sinceLoad; } }
		public static float timeScale { get; set; } = 1;
	}

	/// <summary>Kept in memory, typed: a key read as another type gives the default.</summary>
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
		public static float GetFloat(string key) { return Get(key, 0f); }
		public static string GetString(string key) { return Get(key, ""); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return values.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}
	}

	public static class Application
	{
		internal static string requestedLevel;
		internal static AsyncOperation loading;

		public static string loadedLevelName { get; internal set; } = "";

		/// <summary>The level loads at the end of the frame.</summary>
		public static void LoadLevel(string name) { requestedLevel = name; }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			requestedLevel = name;
			loading = new AsyncOperation();
			return loading;
		}

		/// <summary>Recorded in Engine.QuitRequested.</summary>
		public static void Quit() { Engine.QuitRequested = true; }

		/// <summary>Recorded in Engine.OpenedURL.</summary>
		public static void OpenURL(string url) { Engine.OpenedURL = url; }
	}

	public enum KeyCode { Escape = 27 }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	/// <summary>Buttons and keys share one set of names ("Jump", "e", "escape"), pressed by the host.</summary>
	public static class Input
	{
		internal static readonly HashSet<string> held = new HashSet<string>();
		internal static readonly HashSet<string> down = new HashSet<string>();
		internal static readonly HashSet<string> up = new HashSet<string>();
		internal static readonly List<Touch> touchList = new List<Touch>();

		public static bool GetButton(string buttonName) { return held.Contains(buttonName); }
		public static bool GetButtonDown(string buttonName) { return down.Contains(buttonName); }
		public static bool GetButtonUp(string buttonName) { return up.Contains(buttonName); }
		public static bool GetKeyDown(string name) { return down.Contains(name); }
		public static bool GetKeyDown(KeyCode key) { return down.Contains(key.ToString().ToLowerInvariant()); }

		public static Touch[] touches { get { return touchList.ToArray(); } }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 800;
		public static int height { get; set; } = 600;
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public class GUISkin : Object
	{
		private readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>();

		public GUIStyle textField = new GUIStyle();

		public GUIStyle GetStyle(string styleName)
		{
			if (!styles.ContainsKey(styleName))
				styles[styleName] = new GUIStyle();
			return styles[styleName];
		}
	}

	/// <summary>Immediate mode, drawn nowhere: clicks and typed text come from the host (Engine.Click, Engine.Type).</summary>
	public static class GUI
	{
		public delegate void WindowFunction(int id);

		internal static Vector2 origin;
		internal static string nextName;
		internal static string focused;

		public static GUISkin skin { get; set; } = new GUISkin();
		public static Color color { get; set; } = Color.white;

		/// <summary>Calls the window's function with its id; controls inside it are placed relative to the window.</summary>
		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			Vector2 saved = origin;
			origin = new Vector2(saved.x + clientRect.x, saved.y + clientRect.y);
			func(id);
			origin = saved;
			return clientRect;
		}

		/// <summary>True in the frame the host clicks inside it.</summary>
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			nextName = null;
			return Clicked(position);
		}

		/// <summary>The text plus what is typed while it has focus ('\b' deletes), up to maxLength characters.</summary>
		public static string TextField(Rect position, string text, int maxLength)
		{
			string controlName = nextName;
			nextName = null;
			if (controlName != null && Clicked(position))
				focused = controlName;
			if (controlName == null || controlName != focused)
				return text;
			foreach (char c in Engine.typed)
			{
				if (c == '\b')
					text = text.Length > 0 ? text.Substring(0, text.Length - 1) : text;
				else if (text.Length < maxLength)
					text += c;
			}
			return text;
		}

		public static void SetNextControlName(string name) { nextName = name; }

		public static void FocusControl(string name) { focused = name; }

		public static string GetNameOfFocusedControl() { return focused ?? ""; }

		/// <summary>Recorded in Engine.Drawn with GUI.color.</summary>
		public static void DrawTexture(Rect position, Texture image) { Engine.Drawn.Add((position, image, color)); }

		private static bool Clicked(Rect position)
		{
			return Engine.click.HasValue &&
				new Rect(position.x + origin.x, position.y + origin.y, position.width, position.height).Contains(Engine.click.Value);
		}
	}

	/// <summary>Recorded in Engine.GizmosDrawn.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawCube(Vector3 center, Vector3 size) { Engine.GizmosDrawn.Add(("cube", color, center, size)); }

		public static void DrawLine(Vector3 from, Vector3 to) { Engine.GizmosDrawn.Add(("line", color, from, to)); }
	}
}
