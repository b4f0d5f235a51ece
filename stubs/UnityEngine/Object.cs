// Stand-in for the Unity engine (see README.md): objects, components, the Transform hierarchy and
// MonoBehaviour, written here from what the scripts in src/ call. Engine.cs runs them.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>As in Unity, a destroyed object counts as null and as false.</summary>
		public static implicit operator bool(Object o) { return !IsNull(o); }

		internal static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		/// <summary>As in Unity, reaching into a destroyed object throws MissingReferenceException.</summary>
		internal void Alive()
		{
			if (destroyed)
				throw new MissingReferenceException("The " + GetType().Name + " " + name + " has been destroyed but is still used.");
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
				return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object other) { return other is Object ? this == (Object)other : other == null && destroyed; }

		public override int GetHashCode() { return System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this); }

		/// <summary>
		/// Unity's Object.ToString gives the name followed by the type in parentheses; this stub
		/// gives only the name.
		/// </summary>
		public override string ToString() { return name; }

		/// <summary>Copies a GameObject (or a component's GameObject) with its children into the scene.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Instantiate(original, position, rotation);
		}

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0); }

		/// <summary>Destroyed once t seconds of scaled time have passed, at the earliest at the end of the frame.</summary>
		public static void Destroy(Object obj, float t) { Engine.ScheduleDestroy(obj, t); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelf = true;
		internal bool prefab;
		private string objectTag = "Untagged";
		private readonly Transform ownTransform;

		public GameObject() : this("New Game Object") { }

		/// <summary>Made in the current scene, active, with a Transform.</summary>
		public GameObject(string name)
		{
			this.name = name;
			ownTransform = new Transform();
			ownTransform.owner = this;
			components.Add(ownTransform);
			Engine.objects.Add(this);
		}

		public Transform transform { get { Alive(); return ownTransform; } }

		public GameObject gameObject { get { return this; } }

		/// <summary>
		/// Any string is stored as a tag here. Unity throws when the tag is not defined in the
		/// project's tag list.
		/// </summary>
		public string tag { get { return objectTag; } set { objectTag = value; } }

		/// <summary>Gets whether the object and all its parents are active; sets the object's own state.</summary>
		public bool active
		{
			get { return ActiveInScene; }
			set { activeSelf = value; Engine.WakeUp(this); }
		}

		internal bool ActiveInScene
		{
			get
			{
				if (destroyed || !activeSelf)
					return false;
				return ownTransform.parent == null ? !prefab : ownTransform.parent.gameObject.ActiveInScene;
			}
		}

		public Component GetComponent(Type type)
		{
			Alive();
			foreach (Component c in components)
				if (type.IsInstanceOfType(c))
					return c;
			return null;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>
		/// Adds the components that [RequireComponent] names and are missing, then the component;
		/// a script on an active object gets Awake at once.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent need in type.GetCustomAttributes(typeof(RequireComponent), true))
				foreach (Type t in new[] { need.m_Type0, need.m_Type1, need.m_Type2 })
					if (t != null && GetComponent(t) == null)
						AddComponent(t == typeof(Collider) ? typeof(BoxCollider) : t);
			Component c = (Component)Activator.CreateInstance(type, true);
			c.owner = this;
			components.Add(c);
			MonoBehaviour script = c as MonoBehaviour;
			if (script != null && ActiveInScene)
				Engine.Awake(script);
			return c;
		}

		/// <summary>Calls the method on every script of the object, with the argument when it takes one.</summary>
		public void SendMessage(string methodName) { SendMessage(methodName, null); }

		public void SendMessage(string methodName, object value)
		{
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					Engine.Call((MonoBehaviour)c, methodName, value);
		}

		public Renderer renderer { get { return (Renderer)GetComponent(typeof(Renderer)); } }
		public Animation animation { get { return (Animation)GetComponent(typeof(Animation)); } }
		public AudioSource audio { get { return (AudioSource)GetComponent(typeof(AudioSource)); } }
		public Light light { get { return (Light)GetComponent(typeof(Light)); } }
		public Camera camera { get { return (Camera)GetComponent(typeof(Camera)); } }
		public Collider collider { get { return (Collider)GetComponent(typeof(Collider)); } }
		public Rigidbody rigidbody { get { return (Rigidbody)GetComponent(typeof(Rigidbody)); } }

		/// <summary>The first active object of that name, in creation order.</summary>
		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.ActiveInScene)
					return go;
			return null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Engine.objects)
				if (go.tag == tag && go.ActiveInScene)
					found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { Alive(); return owner.transform; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }

		public Component GetComponent(Type type) { Alive(); return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { Alive(); return owner.GetComponent<T>(); }
		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		public Renderer renderer { get { return owner.renderer; } }
		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Light light { get { return owner.light; } }
		public Camera camera { get { return owner.camera; } }
		public Collider collider { get { return owner.collider; } }
		public Rigidbody rigidbody { get { return owner.rigidbody; } }

		/// <summary>A copy of a built-in component for Instantiate.</summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		private bool isEnabled = true;

		/// <summary>
		/// Only the flag changes here. In Unity, setting enabled on an active object also calls
		/// OnEnable or OnDisable.
		/// </summary>
		public bool enabled { get { return isEnabled; } set { isEnabled = value; } }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		/// <summary>Runs the coroutine at once up to its first yield; the frame resumes it.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		/// <summary>
		/// Writes to the console. Unity's print logs through Debug.Log.
		/// </summary>
		public static void print(object message) { Console.WriteLine(message); }
	}

	public class Transform : Component
	{
		private Vector3 localPosition;
		private Quaternion localRotation = Quaternion.identity;
		private Vector3 ownScale = Vector3.one;
		private Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();

		/// <summary>World position: children move with their parent.</summary>
		public Vector3 position
		{
			get
			{
				if (parentTransform == null)
					return localPosition;
				return parentTransform.position + parentTransform.rotation * Vector3.Scale(parentTransform.lossyScale, localPosition);
			}
			set
			{
				if (parentTransform == null)
					localPosition = value;
				else
					localPosition = Divide(Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position), parentTransform.lossyScale);
			}
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set
			{
				value = value.Normalized();
				localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
			}
		}

		public Vector3 localScale { get { return ownScale; } set { ownScale = value; } }

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? ownScale : Vector3.Scale(parentTransform.lossyScale, ownScale); }
		}

		/// <summary>Setting it keeps the world position, rotation and scale.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position, s = lossyScale;
				Quaternion r = rotation;
				if (parentTransform != null)
					parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null)
					value.children.Add(this);
				position = p;
				rotation = r;
				ownScale = value == null ? s : Divide(s, value.lossyScale);
				Engine.WakeUp(owner);
			}
		}

		public int childCount { get { return children.Count; } }

		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws UnityException "Transform child out of bounds".
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		/// <summary>Places a copy under its copied parent with the original's local values.</summary>
		internal void CopyLocal(Transform from, Transform newParent)
		{
			localPosition = from.localPosition;
			localRotation = from.localRotation;
			ownScale = from.ownScale;
			parentTransform = newParent;
			if (newParent != null)
				newParent.children.Add(this);
		}

		private static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public Type m_Type1;
		public Type m_Type2;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3)
		{
			m_Type0 = requiredComponent;
			m_Type1 = requiredComponent2;
			m_Type2 = requiredComponent3;
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is dropped. Unity uses it only for the editor's Add Component menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException(string message) : base(message) { }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal object waitingFor;
		internal double resumeAt;
		internal int yieldFrame;
		internal bool finished;
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}
