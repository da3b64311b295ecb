// Stand-in for the Unity engine: the frame loop, Instantiate/Destroy, placeholders, the serializer rules and the host API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		public static string ResourcesRoot { get => Resources.Root; set => Resources.Root = value; }
		public static bool LogEnabled { get; set; } = true;
		public static string JoystickName { get; set; } = "Wireless Controller";
		public static bool QuitRequested { get; internal set; }
		public static int FrameCount => Time.frameCount;
		public static List<Exception> Exceptions { get; } = new List<Exception>();
		public static GameObject CreateSceneObject(string name) => new GameObject(name, true, false);
		public static void Step() => Engine.Step();
		public static void Reset() => Engine.Reset();
		/// A blank clip lasts 1 s; the clip of an animator on an object of this name lasts this long.
		public static void SetClipLength(string objectName, float seconds) => Animator.clipLength[objectName] = seconds;
		public static void MapButton(string virtualName, string keyWord) => Input.Map(virtualName, keyWord, true);
		public static void MapAxis(string virtualName, string negativeKey, string positiveKey) { Input.Map(virtualName, negativeKey, false); Input.Map(virtualName, positiveKey, true); }
		public static void SetHeldKeys(IEnumerable<string> keyWords) { Input.held = new HashSet<string>(keyWords); }
		public static void SetLinkArrayLength(Type componentType, string fieldName, int length) => Engine.arrayLengths[(componentType, fieldName)] = length;
		public static void SetLinkEmpty(Type componentType, string fieldName) => Engine.emptyLinks.Add((componentType, fieldName));	// the prefab leaves it unset
		public static IEnumerable<string> ScreenLines()
		{
			var lines = new List<string>();
			foreach (var go in Engine.HierarchyOrder())
				if (go.activeInHierarchy)
					foreach (var c in go.comps)
					{
						string text = c is TMPro.TMP_Text tmp && tmp.enabled ? tmp.text : c is TextMesh tm ? tm.text : null;
						if (!string.IsNullOrEmpty(text)) lines.Add(Engine.PathOf(go) + ": " + text);
					}
			foreach (var go in Engine.HierarchyOrder())	// shown art-only prefabs (logos, title pictures), which have no text to print
				if (go.activeInHierarchy && go.name.EndsWith("(Clone)") && !lines.Any(l => l.StartsWith(Engine.PathOf(go) + "/"))) lines.Add(Engine.PathOf(go) + ": [picture]");
			foreach (var go in Engine.HierarchyOrder())
				foreach (var c in go.comps)
					if (c is AudioSource a && a.isPlaying) lines.Add("sound: " + a.PlayingClipName);
			foreach (var go in Engine.HierarchyOrder())	// 表示中でタイルのあるタイルマップ（移動・攻撃範囲など）とタイル数
				foreach (var c in go.comps)
					if (go.activeInHierarchy && c is Tilemaps.Tilemap map && map.tiles.Count > 0) lines.Add(Engine.PathOf(go) + ": [tilemap] " + map.tiles.Count + " tiles");
			return lines;
		}
	}

	internal static class Engine
	{
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Object> pendingDestroy = new List<Object>();
		internal static Dictionary<(Type, string), int> arrayLengths = new Dictionary<(Type, string), int>();
		internal static HashSet<(Type, string)> emptyLinks = new HashSet<(Type, string)>();
		static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static int linkDepth;

		// ---- frame loop ----
		internal static void Step()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				var starting = Behaviours().Where(b => b.awoken && !b.started && b.enabled && b.go.activeInHierarchy).ToList();
				if (starting.Count == 0) break;
				foreach (var b in starting) if (!b.destroyed && !b.started) { b.started = true; Send(b, "Start"); }
			}
			// Update is the only per-frame message. Unity also sends FixedUpdate and LateUpdate
			// and steps coroutines, and none of these happen here.
			foreach (var b in Behaviours().ToList())
				if (!b.destroyed && b.started && b.enabled && b.go.activeInHierarchy) Send(b, "Update");
			foreach (var go in objects.ToList())
				if (!go.destroyed && go.activeInHierarchy) foreach (var c in go.comps.ToList()) if (!c.destroyed) c.Tick();
			var dead = pendingDestroy.ToList(); pendingDestroy.Clear();
			// Objects are torn down without OnDisable or OnDestroy, which Unity sends before it
			// destroys them.
			foreach (var o in dead) DestroyNow(o);
			objects.RemoveAll(o => o.destroyed);
			Time.frameCount++;
			Input.prev = new HashSet<string>(Input.held);
		}

		static IEnumerable<MonoBehaviour> Behaviours() => objects.ToList().SelectMany(o => o.comps.OfType<MonoBehaviour>().ToList());

		internal static void Reset()
		{
			foreach (var o in objects) { o.destroyed = true; foreach (var c in o.comps) c.destroyed = true; }
			objects.Clear(); pendingDestroy.Clear(); Resources.ClearCache();
			Input.Clear(); Time.frameCount = 0; EngineHost.QuitRequested = false;
			EngineHost.Exceptions.Clear(); Random.rng = new System.Random(0);
		}

		static void Send(MonoBehaviour b, string message)
		{
			var key = (b.GetType(), message);
			if (!messages.TryGetValue(key, out var m))
			{
				for (var t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethod(message, Fields, null, Type.EmptyTypes, null);
				messages[key] = m;
			}
			if (m == null) return;
			// An iterator Start is only called for its enumerator, which is then dropped, so its
			// body never runs. Unity would run that Start as a coroutine.
			try { m.Invoke(b, null); }
			catch (TargetInvocationException e)
			{
				EngineHost.Exceptions.Add(e.InnerException);
				Console.Error.WriteLine($"Exception in {b.GetType().Name}.{message} ({PathOf(b.go)}): {e.InnerException}");
			}
		}

		internal static void AwakeTree(GameObject go)
		{
			if (go.isAsset || !go.activeInHierarchy) return;
			foreach (var c in go.comps.ToList()) if (c is MonoBehaviour b) Awaken(b);
			foreach (var t in go.transform.children.ToList()) AwakeTree(t.go);
		}

		static void Awaken(MonoBehaviour b)
		{
			if (b.awoken || b.destroyed || b.go.isAsset || !b.go.activeInHierarchy) return;
			b.awoken = true; Send(b, "Awake");
		}

		internal static void Attach(GameObject go, Component c)
		{
			c.go = go; c.isAsset = go.isAsset; go.comps.Add(c);
			if (c is MonoBehaviour) FillSerializable(c, 0);
			if (go.placeholder) FillLinks(c);
			if (c is MonoBehaviour b) Awaken(b);
		}

		// ---- destroy ----
		static void DestroyNow(Object o)
		{
			if (o.destroyed || o.isAsset) return;
			if (o is GameObject go)
			{
				go.transform._parent?.children.RemoveAll(c => ReferenceEquals(c, go.transform));
				MarkDestroyed(go);
			}
			else if (o is Component c && !(c is Transform)) { c.destroyed = true; c.go.comps.RemoveAll(x => ReferenceEquals(x, c)); }
			else if (!(o is Component)) o.destroyed = true;
		}

		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (var c in go.comps) c.destroyed = true;
			foreach (var t in go.transform.children) MarkDestroyed(t.go);
		}

		// ---- finding ----
		internal static IEnumerable<GameObject> HierarchyOrder()
		{
			var list = new List<GameObject>();
			void Walk(GameObject g) { list.Add(g); foreach (var t in g.transform.children) Walk(t.go); }
			foreach (var o in objects) if (!o.destroyed && o.transform.parent == null) Walk(o);
			return list;
		}

		internal static string PathOf(GameObject go) => go.transform.parent == null ? go.name : PathOf(go.transform.parent.go) + "/" + go.name;

		internal static GameObject Find(string path)
		{
			bool rooted = path.StartsWith("/");
			var parts = path.Trim('/').Split('/');
			foreach (var go in HierarchyOrder())
			{
				if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
				var t = go.transform; bool ok = true;
				for (int i = parts.Length - 2; i >= 0 && ok; i--) { t = t.parent; ok = t != null && t.go.name == parts[i]; }
				if (ok && (!rooted || t.parent == null)) return go;
			}
			return null;
		}

		internal static Component FindInChildren(GameObject go, Type type, bool includeInactive)
		{
			if (!includeInactive && !go.activeInHierarchy) return null;
			foreach (var c in go.comps) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			foreach (var t in go.transform.children) { var r = FindInChildren(t.go, type, includeInactive); if (r != null) return r; }
			return null;
		}

		// ---- placeholders ----
		internal static Type Concrete(Type t)
		{
			if (t == typeof(Renderer)) return typeof(SpriteRenderer);
			if (t == typeof(TMPro.TMP_Text)) return typeof(TMPro.TextMeshPro);
			if (t.IsInterface || t.IsAbstract || !typeof(Component).IsAssignableFrom(t) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)) return null;
			return t;
		}

		static readonly Type[] assetTypes = { typeof(Sprite), typeof(AudioClip), typeof(Material), typeof(TMPro.TMP_FontAsset), typeof(Audio.AudioMixer),
			typeof(RuntimeAnimatorController), typeof(AnimationClip), typeof(Texture2D), typeof(Tilemaps.TileBase) };

		internal static bool IsAssetType(Type t) => assetTypes.Contains(t);

		internal static Object MakeAsset(Type t, string name)
		{
			var o = (Object)Activator.CreateInstance(t, true);
			o.name = name; o.isAsset = true;
			return o;
		}

		static bool IsLink(Type t) => t == typeof(GameObject) || Concrete(t) != null || IsAssetType(t);

		static object MakeLink(Component owner, Type t, string name)
		{
			if (IsAssetType(t)) return MakeAsset(t, name);
			var ct = t == typeof(GameObject) ? t : Concrete(t);
			if (ct == null) return null;
			var child = owner.transform.Find(name).gameObject;
			return t == typeof(GameObject) ? child : (object)child.GetComponent(ct);
		}

		// a prefab can't link into the scene: a link to a game component that another root object holds stays null
		static bool HeldInScene(Component owner, Type t)
		{
			if (t.Assembly == typeof(Object).Assembly || !typeof(Component).IsAssignableFrom(t)) return false;
			var root = owner.transform; while (root.parent != null) root = root.parent;
			foreach (var o in objects)
				if (!o.destroyed && !o.isAsset && o.transform.parent == null && o.transform != root && o.comps.Any(k => !k.destroyed && t.IsInstanceOfType(k))) return true;	// the scene's managers, not what their prefabs hold
			return false;
		}

		static void FillLinks(Component c)
		{
			if (linkDepth > 3) return;
			linkDepth++;
			try
			{
				foreach (var f in SerializedFields(c.GetType()))
				{
					var ft = f.FieldType; var v = f.GetValue(c);
					if (emptyLinks.Contains((c.GetType(), f.Name))) continue;
					// A link that is still null is filled with a made-up asset or with a child
					// named after the field. For an unassigned reference, Unity would keep null.
					if (IsLink(ft)) { if ((v == null || (v is Object o && !o)) && !HeldInScene(c, ft)) f.SetValue(c, MakeLink(c, ft, f.Name)); }
					else if (ft.IsArray && ft.GetArrayRank() == 1 && IsLink(ft.GetElementType()))	// Unity skips T[,]
					{
						var arr = (Array)v;
						if (arrayLengths.TryGetValue((c.GetType(), f.Name), out int n) || arr == null)
						{
							var na = Array.CreateInstance(ft.GetElementType(), n);
							if (arr != null) Array.Copy(arr, na, Math.Min(arr.Length, na.Length));
							arr = na; f.SetValue(c, arr);
						}
						for (int i = 0; i < arr.Length; i++)
							if (arr.GetValue(i) == null) arr.SetValue(MakeLink(c, ft.GetElementType(), f.Name + i), i);
					}
					else if (v == null && IsList(ft) && IsLink(ft.GetGenericArguments()[0])) f.SetValue(c, Activator.CreateInstance(ft));
				}
			}
			finally { linkDepth--; }
		}

		// ---- serializer rules ----
		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		static bool IsSerializableClass(Type t) => t.IsClass && !t.IsArray && t != typeof(string) && t.IsDefined(typeof(SerializableAttribute), false)
			&& !typeof(Object).IsAssignableFrom(t) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType && !t.IsAbstract;

		static bool IsSerialized(FieldInfo f) => !f.IsStatic && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute)) && (f.IsPublic || f.IsDefined(typeof(SerializeField)));

		// serialized fields of the game's own types (the engine's own components keep their state in properties)
		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			for (var t = type; t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Fields)) if (IsSerialized(f)) yield return f;
		}

		internal static void FillSerializable(object o, int depth)
		{
			if (depth > 7) return;
			foreach (var f in SerializedFields(o.GetType()))
			{
				var ft = f.FieldType; var v = f.GetValue(o);
				if (ft.IsArray && arrayLengths.TryGetValue((o.GetType(), f.Name), out int n) && (v == null || ((Array)v).Length < n)) { var na = Array.CreateInstance(ft.GetElementType(), n); if (v != null) Array.Copy((Array)v, na, ((Array)v).Length); f.SetValue(o, v = na); }	// inspector-set lengths of value arrays too
				if (IsSerializableClass(ft))
				{
					if (v == null) { v = ft.GetConstructor(Fields & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null ? Activator.CreateInstance(ft, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(ft); f.SetValue(o, v); }
					FillSerializable(v, depth + 1);
				}
				else if (v == null && ft.IsArray && ft.GetArrayRank() == 1 && IsSerializableClass(ft.GetElementType())) f.SetValue(o, Array.CreateInstance(ft.GetElementType(), 0));	// Unity skips T[,]
				else if (v is Array sa && sa.Rank == 1 && IsSerializableClass(ft.GetElementType()))	// Unity never leaves an element of such an array null
					for (int i = 0; i < sa.Length; i++) if (sa.GetValue(i) == null) { var e = Activator.CreateInstance(ft.GetElementType(), true); FillSerializable(e, depth + 1); sa.SetValue(e, i); }
				else if (v == null && IsList(ft) && IsSerializableClass(ft.GetGenericArguments()[0])) f.SetValue(o, Activator.CreateInstance(ft));
			}
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original)
		{
			if (original is GameObject g) return CloneTree(g, null);
			if (original is Component c) { var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance); CloneTree(c.go, map); return (Object)map[c]; }
			var copy = original.ShallowCopy();
			copy.name = original.name + "(Clone)"; copy.isAsset = false; copy.destroyed = false;
			return copy;
		}

		static GameObject CloneTree(GameObject src, Dictionary<object, object> map)
		{
			map ??= new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component, Component)>();
			var root = CopyObject(src, null, map, pairs);
			root.name = src.name + "(Clone)";
			foreach (var (orig, clone) in pairs) if (!(clone is Transform)) FixFields(clone, map, 0);
			foreach (var (orig, clone) in pairs) if (clone is MonoBehaviour) FillSerializable(clone, 0);
			void Register(GameObject g) { objects.Add(g); foreach (var t in g.transform.children) Register(t.go); }
			Register(root);
			// Clones get Awake but no OnEnable, which Unity calls right after Awake on each
			// enabled behaviour.
			AwakeTree(root);
			return root;
		}

		static GameObject CopyObject(GameObject s, Transform parent, Dictionary<object, object> map, List<(Component, Component)> pairs)
		{
			var g = new GameObject(s.name, s.placeholder, false, false) { active = s.active, layer = s.layer };
			map[s] = g;
			foreach (var c in s.comps)
			{
				if (c.destroyed) continue;
				// The memberwise copy also carries non-serialized fields into the clone, and
				// FixFields then maps their object references into the new tree. Unity instead
				// leaves such fields at their initial values.
				var k = (Component)c.ShallowCopy();
				k.go = g; k.isAsset = false;
				if (k is MonoBehaviour b) { b.awoken = false; b.started = false; }
				if (k is Transform t) { t.children = new List<Transform>(); t._parent = parent; parent?.children.Add(t); g.SetTransform(t); }
				else g.comps.Add(k);
				map[c] = k; pairs.Add((c, k));
			}
			foreach (var ch in s.transform.children.ToList()) if (!ch.go.destroyed) CopyObject(ch.go, g.transform, map, pairs);
			return g;
		}

		static void FixFields(object o, Dictionary<object, object> map, int depth)
		{
			for (var t = o.GetType(); t != null && t.Assembly != typeof(Object).Assembly && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(Fields))
				{
					if (f.IsStatic || f.IsInitOnly) continue;
					var v = f.GetValue(o);
					if (v == null) continue;
					if (IsSerialized(f)) f.SetValue(o, DeepCopy(v, map, depth));
					else if (v is Object && map.TryGetValue(v, out var r)) f.SetValue(o, r);
				}
		}

		static readonly MethodInfo memberwise = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);

		static object DeepCopy(object v, Dictionary<object, object> map, int depth)
		{
			if (v == null) return null;
			if (v is Object) return map.TryGetValue(v, out var r) ? r : v;
			var t = v.GetType();
			if (depth > 10 || t.IsPrimitive || t.IsEnum || v is string) return v;
			if (v is Array a)
			{
				var na = (Array)a.Clone();
				for (int i = 0; i < na.Length; i++) na.SetValue(DeepCopy(na.GetValue(i), map, depth + 1), i);
				return na;
			}
			if (IsList(t))
			{
				var nl = (IList)Activator.CreateInstance(t);
				foreach (var e in (IList)v) nl.Add(DeepCopy(e, map, depth + 1));
				return nl;
			}
			if (t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType)
			{
				var copy = memberwise.Invoke(v, null);
				FixFields(copy, map, depth + 1);
				return copy;
			}
			return v;
		}
	}
}
