// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform): only the members the game's scripts call, with the lifecycle they expect.
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string mName;
		internal bool destroyed;
		public virtual string name { get { return mName; } set { mName = value; } }

		// A destroyed object compares equal to null, as in Unity
		static bool Gone(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b) { return Gone(a) || Gone(b) ? Gone(a) && Gone(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !Gone(o); }
		internal Object Copy() { return (Object)MemberwiseClone(); }

		public static void Destroy(Object obj) { Engine.doomed.Add(obj); }
		/// <summary>
		/// This stub can only clone a GameObject, and any other Object fails the cast. Unity also
		/// clones components and returns the copied component.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Engine.Clone((GameObject)original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public readonly Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true, awoken;

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.go = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.go = this;
			components.Add(c);
			if (!Engine.building && awoken && activeInHierarchy) Engine.Wake(c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components) if (c is T && !c.destroyed) return c as T;
			return null;
		}

		public T[] GetComponents<T>() where T : class { return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => c as T).ToArray(); }

		public void SetActive(bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (was != activeInHierarchy && !Engine.building) Engine.Activate(this, value);
		}

		public void SendMessage(string methodName) { Engine.Send(this, methodName, null, false); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, value, true); }

		// Active objects of the scene only
		public static GameObject FindGameObjectWithTag(string tag)
		{
			// A tag that matches nothing gives null here, whereas Unity throws for a tag that is
			// not defined in its tag list.
			foreach (GameObject g in Engine.objects) if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public override string name { get { return go.name; } set { go.name = value; } }
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } }
		public GUITexture guiTexture { get { return go.guiTexture; } }
		public GUIText guiText { get { return go.guiText; } }
		public Rigidbody rigidbody { get { return go.rigidbody; } }
		public AudioSource audio { get { return go.audio; } }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }

		// This object and its active children
		public T[] GetComponentsInChildren<T>() where T : class
		{
			List<T> found = new List<T>();
			Collect(go.transform, found);
			return found.ToArray();
		}
		static void Collect<T>(Transform t, List<T> found) where T : class
		{
			if (!t.gameObject.activeInHierarchy) return;
			foreach (Component c in t.gameObject.components) if (c is T) found.Add(c as T);
			foreach (Transform child in t.children) Collect(child, found);
		}
	}

	public class Behaviour : Component
	{
		bool mEnabled = true;
		public bool enabled
		{
			get { return mEnabled; }
			set
			{
				if (mEnabled == value) return;
				mEnabled = value;
				if (go != null && go.awoken && go.activeInHierarchy && !Engine.building) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
		internal List<Routine> routines = new List<Routine>();
		internal List<Routine> calls = new List<Routine>();

		public static void print(object message) { Debug.Log(message); }

		// Runs to the first yield at once, then on after Update each frame
		public Coroutine StartCoroutine(IEnumerator routine) { return Begin(routine, null); }

		// Started by name, the only kind that StopCoroutine stops
		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Begin((IEnumerator)GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, new[] { value }), methodName);
		}

		Coroutine Begin(IEnumerator body, string methodName)
		{
			Routine r = new Routine { owner = this, body = body, method = methodName };
			routines.Add(r);
			r.Step();
			return new Coroutine();
		}

		// Stops the coroutines started by that name
		public void StopCoroutine(string methodName)
		{
			foreach (Routine r in routines) if (r.method == methodName) r.done = true;
		}

		public void Invoke(string methodName, float time) { calls.Add(new Routine { owner = this, method = methodName, due = Time.time + time, rate = -1 }); }
		public void InvokeRepeating(string methodName, float time, float repeatRate) { calls.Add(new Routine { owner = this, method = methodName, due = Time.time + time, rate = repeatRate }); }
	}

	// A coroutine (method: the name it was started by), or an Invoke (method: the one it calls)
	class Routine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal string method;
		internal double due;
		internal float rate;
		internal int frame;
		internal bool done;

		internal bool Ready { get { return !done && Engine.frame >= frame && Time.now >= due - 1e-4; } }

		internal void Step()
		{
			if (!Engine.Run(() => body.MoveNext()) || !owner) { done = true; return; }
			WaitForSeconds wait = body.Current as WaitForSeconds;
			// Any yielded value except WaitForSeconds, including the Coroutine that StartCoroutine
			// returns, resumes on the next frame here. Unity instead makes a yielded Coroutine
			// wait until that coroutine finishes.
			due = wait != null ? Time.now + wait.seconds : 0;
			frame = wait != null ? 0 : Engine.frame + 1;
		}
	}

	public sealed class Transform : Component
	{
		Transform mParent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if (mParent != null) mParent.children.Remove(this);
				mParent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		// Children move with their parent
		public Vector3 position
		{
			get { return mParent == null ? localPosition : mParent.position + mParent.rotation * localPosition; }
			set { localPosition = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position); }
		}
		public Quaternion rotation
		{
			get { return mParent == null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent == null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public void Rotate(Vector3 eulerAngles) { localRotation = localRotation * Quaternion.Euler(eulerAngles); }
		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis(angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}
	}
}
