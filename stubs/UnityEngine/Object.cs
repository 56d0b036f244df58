// Stand-in for the Unity engine's object model (Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): only the members that the game's files call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public class ExecuteInEditMode : Attribute { }

	public class AddComponentMenu : Attribute
	{
		/// <summary>
		/// The menu name is ignored. In Unity it places the component in the editor's Add Component
		/// menu.
		/// </summary>
		public AddComponentMenu(string menuName) { }
	}

	public class Object
	{
		private static int sNextID;
		private int mID = ++sNextID;
		internal bool mDestroyed;

		public string name { get; set; }

		public int GetInstanceID() { return mID; }

		public override string ToString() { return name; }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.mDestroyed;
			bool bNull = ReferenceEquals(b, null) || b.mDestroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return o is Object other ? this == other : o == null && mDestroyed; }

		public override int GetHashCode() { return mID; }

		public static void Destroy(Object obj) { EngineLoop.QueueDestroy(obj); }

		/// <summary>
		/// The delay t is ignored and the object is queued like a plain Destroy, while Unity waits
		/// t seconds before destroying it.
		/// </summary>
		public static void Destroy(Object obj, float t) { EngineLoop.QueueDestroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.mKeepOnLoad = true;
		}

		public static Object Instantiate(Object original) { return EngineLoop.Clone(original, null, null); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return EngineLoop.Clone(original, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)EngineLoop.Clone(original, null, null); }

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)EngineLoop.Clone(original, position, rotation);
		}

		// Copies the object's fields (Instantiate of an asset that is not a GameObject).
		internal Object CloneObject() { Object o = (Object)MemberwiseClone(); o.mID = ++sNextID; return o; }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> mComponents = new List<Component>();
		internal bool mActiveSelf = true;
		internal bool mKeepOnLoad;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			EngineLoop.Register(this);
		}

		public GameObject(string name, params Type[] components) : this(name)
		{
			foreach (Type t in components) AddComponent(t);
		}

		public Transform transform { get { return (Transform)mComponents[0]; } }

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return mActiveSelf; } }

		public bool activeInHierarchy
		{
			get { return mActiveSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		// The old API: setting it sets the object alone.
		public bool active
		{
			get { return activeInHierarchy; }
			set { SetActive(value); }
		}

		public void SetActive(bool value)
		{
			mActiveSelf = value;
			if (value) EngineLoop.AwakeTree(this);
		}

		public Camera camera { get { return GetComponent<Camera>(); } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.mGameObject = this;
			c.name = name;
			mComponents.Add(c);
			EngineLoop.Added(c);
			return c;
		}

		public Component AddComponent(string className) { return AddComponent(EngineLoop.FindType(className)); }

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in mComponents) if (!c.mDestroyed && c is T t) return t;
			return null;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in mComponents) if (!c.mDestroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}

		public Component GetComponent(string type)
		{
			foreach (Component c in mComponents) if (!c.mDestroyed && EngineLoop.IsNamed(c.GetType(), type)) return c;
			return null;
		}

		public T[] GetComponents<T>() where T : class
		{
			List<T> list = new List<T>();
			foreach (Component c in mComponents) if (!c.mDestroyed && c is T t) list.Add(t);
			return list.ToArray();
		}

		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> list = new List<T>(GetComponents<T>());
			// Children are searched whether they are active or not. Unity's
			// GetComponentsInChildren without includeInactive skips inactive objects, so this can
			// return more components than Unity would.
			foreach (Transform child in transform) list.AddRange(child.gameObject.GetComponentsInChildren<T>());
			return list.ToArray();
		}

		public static GameObject Find(string name)
		{
			// The name is compared whole, so a path such as "Parent/Child" finds nothing here,
			// while Unity's GameObject.Find follows such a path through the hierarchy.
			foreach (GameObject go in EngineLoop.AllObjects()) if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

	}

	public class Component : Object
	{
		internal GameObject mGameObject;

		public GameObject gameObject { get { return mGameObject; } }

		public Transform transform { get { return mGameObject.transform; } }

		public Camera camera { get { return GetComponent<Camera>(); } }

		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public GUIText guiText { get { return GetComponent<GUIText>(); } }

		public string tag { get { return mGameObject.tag; } set { mGameObject.tag = value; } }

		public T GetComponent<T>() where T : class { return mGameObject.GetComponent<T>(); }

		public Component GetComponent(Type type) { return mGameObject.GetComponent(type); }

		public Component GetComponent(string type) { return mGameObject.GetComponent(type); }

		public T[] GetComponents<T>() where T : class { return mGameObject.GetComponents<T>(); }

	}

	public class Behaviour : Component
	{
		private bool mEnabled = true;

		/// <summary>
		/// Setting enabled only stores the flag. Unity also sends OnEnable or OnDisable to the
		/// behaviour when the value changes.
		/// </summary>
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
	}

	public class Coroutine : YieldInstruction
	{
		internal bool mDone;
		internal string mMethodName;
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float mSeconds;

		public WaitForSeconds(float seconds) { mSeconds = seconds; }
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool mAwoken;
		internal bool mStarted;
		/// <summary>An image effect: the material its last OnRenderImage drew with.</summary>
		internal Material mDrawnWith;
		internal List<EngineLoop.Routine> mRoutines = new List<EngineLoop.Routine>();

		// There is no immediate-mode GUI layout pass; the flag is kept only.
		public bool useGUILayout = true;

		public Coroutine StartCoroutine(IEnumerator routine) { return EngineLoop.StartRoutine(this, routine); }

		public Coroutine StartCoroutine(string methodName)
		{
			Coroutine c = StartCoroutine((IEnumerator)EngineLoop.Call(this, methodName, null));
			c.mMethodName = methodName;
			return c;
		}

		/// <summary>Stops the coroutines started by this name, as Unity does.</summary>
		public void StopCoroutine(string methodName)
		{
			foreach (EngineLoop.Routine r in mRoutines.ToArray())
				if (r.mHandle.mMethodName == methodName) { r.mHandle.mDone = true; mRoutines.Remove(r); }
		}

		public void StopAllCoroutines() { mRoutines.Clear(); }

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component, IEnumerable
	{
		private Transform mParent;
		private readonly List<Transform> mChildren = new List<Transform>();

		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				// Reparenting keeps localPosition, localRotation and localScale as they were, so
				// the world pose changes with the new parent. Unity's parent setter keeps the
				// world position, rotation and scale instead.
				if (mParent != null) mParent.mChildren.Remove(this);
				mParent = value;
				if (value != null) value.mChildren.Add(this);
			}
		}

		public Transform root { get { return mParent == null ? this : mParent.root; } }

		public IEnumerator GetEnumerator() { return mChildren.ToArray().GetEnumerator(); }

		internal List<Transform> Children { get { return mChildren; } }

		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.mChildren) if (c.gameObject.name == part && !c.mDestroyed) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Vector3 lossyScale
		{
			get { return mParent == null ? localScale : Vector3.Scale(mParent.lossyScale, localScale); }
		}

		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.TransformPoint(localPosition); }
			set { localPosition = mParent == null ? value : mParent.InverseTransformPoint(value); }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }

		public Vector3 TransformDirection(Vector3 d) { return rotation * d; }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 v = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);
		}

	}
}
