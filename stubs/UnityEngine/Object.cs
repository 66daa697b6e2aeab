/*
 * Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
 * Behaviour, MonoBehaviour, Transform): only what the game scripts call. The real engine cannot be
 * had here; EngineLoop runs the scripts' messages in its place.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Unlike Unity, whose Instantiate also copies a component by cloning its game object, this
	/// stub accepts only a GameObject and throws ArgumentException for anything else.
	/// </summary>
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum Space { World, Self }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type type;
		public RequireComponent(Type type) { this.type = type; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute { }

	public class Object
	{
		private string objectName = "";
		internal bool destroyed;
		internal bool keepOnLoad;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object && this == (Object)o; }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static void DontDestroyOnLoad(Object o) { o.keepOnLoad = true; }

		public static void Destroy(Object o) { Destroy(o, 0); }

		/// <summary>Destroys at the end of the frame in which the delay runs out.</summary>
		public static void Destroy(Object o, float t) { EngineLoop.destroyQueue.Add(new KeyValuePair<Object, float>(o, Time.time + t)); }

		/// <summary>Copies a game object and its children, pointing references inside the copy at the copies.</summary>
		public static Object Instantiate(Object original)
		{
			GameObject src = original as GameObject;
			if (src == null) throw new ArgumentException("Instantiate needs a GameObject");
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = src.CloneTree(map);
			copy.name = src.name + "(Clone)";
			copy.transform.parent = null;
			copy.transform.localPosition = src.transform.localPosition;
			foreach (object o in map.Values)
				if (o is Component) Remap(o, map);
			copy.WakeTree();
			return copy;
		}

		static void Remap(object o, Dictionary<object, object> map)
		{
			for (Type t = o.GetType(); t != typeof(Object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(o);
					if (v is Object && map.ContainsKey(v)) f.SetValue(o, map[v]);
					else if (v is Array)
					{
						Array a = (Array)((Array)v).Clone();
						for (int i = 0; i < a.Length; i++)
							if (a.GetValue(i) != null && map.ContainsKey(a.GetValue(i))) a.SetValue(map[a.GetValue(i)], i);
						f.SetValue(o, a);
					}
					else if (v is IList && v.GetType().IsGenericType)
					{
						IList l = (IList)Activator.CreateInstance(v.GetType());
						foreach (object e in (IList)v) l.Add(e != null && map.ContainsKey(e) ? map[e] : e);
						f.SetValue(o, l);
					}
				}
			}
		}

		internal object Copy() { return MemberwiseClone(); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool isAsset;
		private bool activeSelf = true;
		public int layer;
		public string tag = "Untagged";

		public GameObject() : this("New Game Object") { }

		public GameObject(string name, params Type[] types) : this(name, false)
		{
			foreach (Type t in types) AddComponent(t);
		}

		/// <summary>An asset (a prefab for Resources) is never woken or stepped; its copies are.</summary>
		public GameObject(string name, bool asset)
		{
			this.name = name;
			isAsset = asset;
			AddComponent(typeof(Transform));
			EngineLoop.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return GetComponent<Transform>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		internal bool Live { get { return activeSelf && !isAsset && !destroyed; } }

		public bool active
		{
			get { return activeSelf; }
			set { activeSelf = value; if (value) Wake(); }
		}

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (Transform c in transform) c.gameObject.SetActiveRecursively(state);
			if (state) Wake();
		}

		internal void Wake()
		{
			// Live checks only this object's own active flag and not its parents', so a child
			// under an inactive parent is woken here, whereas Unity calls Awake only on objects
			// that are active in the hierarchy.
			if (!Live) return;
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && !b.awoken) { b.awoken = true; EngineLoop.Call(b, "Awake"); }
			}
		}

		internal void WakeTree()
		{
			Wake();
			foreach (Transform c in transform) c.gameObject.WakeTree();
		}

		internal GameObject CloneTree(Dictionary<object, object> map)
		{
			GameObject g = (GameObject)Copy();
			g.isAsset = false;
			g.components = new List<Component>();
			map[this] = g;
			EngineLoop.objects.Add(g);
			foreach (Component c in components)
			{
				Component k = (Component)c.Copy();
				k.gameObject = g;
				MonoBehaviour b = k as MonoBehaviour;
				if (b != null) { b.awoken = false; b.started = false; }
				g.components.Add(k);
				map[c] = k;
			}
			foreach (Transform c in transform) c.gameObject.CloneTree(map);
			return g;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds required components first; Awake runs now if the object is active.</summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.type) == null) AddComponent(r.type);
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			Wake();
			return c;
		}

		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			// Unlike Unity, which by default returns a component only from an active game object,
			// this search also returns components found on inactive objects.
			T c = GetComponent<T>();
			if (c != null) return c;
			foreach (Transform t in transform)
			{
				c = t.gameObject.GetComponentInChildren<T>();
				if (c != null) return c;
			}
			return null;
		}

		public void SendMessage(string methodName) { SendMessage(methodName, SendMessageOptions.RequireReceiver); }

		/// <summary>Calls the named method, of any visibility, on every component that has one.</summary>
		public void SendMessage(string methodName, SendMessageOptions options)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= EngineLoop.Call(c, methodName);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Collider collider { get { return gameObject.collider; } }
		public Rigidbody rigidbody { get { return gameObject.rigidbody; } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return gameObject.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartCoroutine(this, routine); }

		public void Invoke(string methodName, float time) { EngineLoop.invokes.Add(new EngineLoop.Pending(this, methodName, Time.time + time)); }
	}

	public class Coroutine { }

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		private Transform parentTransform;
		private List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				// Unity's parent setter keeps world position, rotation and scale; this one keeps
				// only position and rotation and leaves localScale as it was.
				Vector3 p = position;
				Quaternion r = rotation;
				if (parentTransform != null) parentTransform.children.Remove(this);
				parentTransform = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
		internal void Detach() { if (parentTransform != null) parentTransform.children.Remove(this); }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value; }
		}

		public Vector3 up { get { return rotation * Vector3.up; } }

		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 local = localRotation * Vector3.Scale(localScale, p) + localPosition;
			return parentTransform == null ? local : parentTransform.TransformPoint(local);
		}

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parentTransform == null ? p : parentTransform.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public Matrix4x4 localToWorldMatrix { get { return Matrix4x4.TRS(position, rotation, localScale); } }

		public void Translate(Vector3 v, Space relativeTo)
		{
			position += relativeTo == Space.World ? v : rotation * v;
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
	}
}
