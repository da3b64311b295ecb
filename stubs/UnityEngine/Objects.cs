// Stand-in for the Unity engine: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform, attributes.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }

	public class Object
	{
		internal bool destroyed, isAsset;
		string _name = "";
		public virtual string name { get => _name; set => _name = value; }
		public override string ToString() => name;
		internal static bool Alive(Object o) => (object)o != null && !o.destroyed;
		public static bool operator ==(Object a, Object b) { bool la = Alive(a), lb = Alive(b); return la && lb ? ReferenceEquals(a, b) : la == lb; }
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => Alive(o);
		public override bool Equals(object o) => o == null ? !Alive(this) : o is Object ob && this == ob;
		public override int GetHashCode() => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(this);
		internal Object ShallowCopy() => (Object)MemberwiseClone();
		public static Object Instantiate(Object original) => Engine.Clone(original);
		public static T Instantiate<T>(T original) where T : Object => (T)Engine.Clone(original);
		public static void Destroy(Object obj) { if ((object)obj != null) Engine.pendingDestroy.Add(obj); }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool placeholder, active = true;
		public Transform transform { get; private set; }
		public int layer { get; set; }
		public GameObject() : this("New Game Object") { }
		public GameObject(string name) : this(name, false, false) { }
		internal GameObject(string name, bool placeholder, bool asset, bool register = true)
		{
			this.name = name; this.placeholder = placeholder; isAsset = asset;
			transform = new Transform { go = this }; comps.Add(transform);
			if (register && !asset) Engine.objects.Add(this);
		}
		internal void SetTransform(Transform t) { comps[0] = transform = t; }
		public GameObject gameObject => this;
		public bool activeSelf => active;
		public bool activeInHierarchy => active && (transform.parent == null || transform.parent.go.activeInHierarchy);
		/// <summary>
		/// Sends no OnEnable or OnDisable, which Unity sends when the object's active state in the
		/// hierarchy changes.
		/// </summary>
		public void SetActive(bool value) { active = value; if (activeInHierarchy) Engine.AwakeTree(this); }
		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) { var c = (Component)Activator.CreateInstance(type, true); Engine.Attach(this, c); return c; }
		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (var c in comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			var t = placeholder ? Engine.Concrete(type) : null;
			// On a placeholder object a missing component is added and returned, whereas Unity's
			// GetComponent returns null.
			return t == null ? null : AddComponent(t);
		}
		public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
		public T GetComponentInChildren<T>(bool includeInactive)
		{
			var found = Engine.FindInChildren(this, typeof(T), includeInactive);
			return (T)(object)(found ?? (placeholder ? GetComponent(typeof(T)) : null));
		}
		public static GameObject Find(string name) => Engine.Find(name);
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject => go;
		public Transform transform => go?.transform;
		public override string name { get => go?.name; set { if (go != null) go.name = value; } }
		public T GetComponent<T>() => go.GetComponent<T>();
		internal virtual void Tick() { }
	}

	public class Behaviour : Component { public bool enabled { get; set; } = true; }

	public class MonoBehaviour : Behaviour { internal bool awoken, started; }

	public class ScriptableObject : Object { }

	public class Transform : Component, IEnumerable
	{
		internal Transform _parent;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		/// <summary>
		/// Sums local positions up the parent chain and ignores parent scale, which Unity applies.
		/// </summary>
		public Vector3 position { get => _parent == null ? localPosition : _parent.position + localPosition; set => localPosition = _parent == null ? value : value - _parent.position; }
		public Transform parent { get => _parent; set => SetParent(value); }
		public int childCount => children.Count;
		public Transform GetChild(int index) => children[index];
		public IEnumerator GetEnumerator() => new List<Transform>(children).GetEnumerator();
		public void SetParent(Transform parent) => SetParent(parent, true);
		public void SetParent(Transform parent, bool worldPositionStays)
		{
			var world = position;
			if (_parent != null) _parent.children.RemoveAll(c => ReferenceEquals(c, this));
			_parent = parent;
			if (parent != null) parent.children.Add(this);
			if (worldPositionStays) position = world;
			if (go.activeInHierarchy) Engine.AwakeTree(go);
		}
		public Transform Find(string n)
		{
			var t = this;
			foreach (var part in n.Split('/'))
			{
				if (part.Length == 0) continue;
				var next = t.children.Find(c => c.go.name == part);
				if (next == null)
				{
					// Below a placeholder a missing child is made on the spot, whereas Unity's
					// Find returns null.
					if (!t.go.placeholder) return null;
					next = new GameObject(part, true, t.go.isAsset).transform;
					next.SetParent(t, false);
				}
				t = next;
			}
			return t;
		}
	}
}
