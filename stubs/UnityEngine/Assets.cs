// Stand-in for the Unity engine: assets (Resources, AssetBundle, TextAsset, Sprite, textures, clips) and JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		public TextAsset(string text) { this.text = text; }
		public string text { get; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode { get; set; }
	}

	public enum FilterMode { Point }
	public enum TextureFormat { ARGB32 = 5 }

	public class Texture2D : Texture
	{
		Color[] pixels;
		public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) { this.width = width; this.height = height; pixels = new Color[width * height]; }
		Texture2D() { }
		public void SetPixel(int x, int y, Color color) { if (pixels != null && x >= 0 && y >= 0 && x < width && y < height) pixels[y * width + x] = color; }
		public void Apply() { }
	}

	public class Sprite : Object
	{
		public Rect rect { get; private set; } = new Rect(0, 0, 100, 100);
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit) => new Sprite { rect = rect, name = texture?.name };
	}

	/// <summary>
	/// Length is 1 s unless the host sets it, not the real audio length as in Unity.
	/// </summary>
	public class AudioClip : Object { public float length { get; internal set; } = 1f; }
	public class Material : Object { }
	public class AnimationClip : Object { }
	public class RuntimeAnimatorController : Object { }

	public static class Resources
	{
		static string root;
		static readonly Dictionary<(string, Type), Object> cache = new Dictionary<(string, Type), Object>();
		static readonly Dictionary<string, Sprite[]> spriteSets = new Dictionary<string, Sprite[]>();
		// untyped Load of a path with no file: the type the game casts the result to, by folder
		static readonly (string prefix, Type type)[] folderTypes = {
			("sound/", typeof(AudioClip)), ("voice/", typeof(AudioClip)), ("voicesys/", typeof(AudioClip)),
			("system_texture/mapattribute/", typeof(Tilemaps.TileBase)), ("BattleEffect/CharacterAnime/", typeof(RuntimeAnimatorController)) };

		internal static string Root
		{
			get
			{
				if (root != null) return root;
				foreach (var start in new[] { Environment.CurrentDirectory, AppContext.BaseDirectory })
					for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
						if (Directory.Exists(Path.Combine(d.FullName, "src/Assets/Resources"))) return root = Path.Combine(d.FullName, "src/Assets/Resources");
				return null;
			}
			set { root = value; ClearCache(); }
		}

		internal static void ClearCache() { cache.Clear(); spriteSets.Clear(); }

		static string LastPart(string path) => path.Replace('\\', '/').TrimEnd('/').Split('/').Last();

		// the file at a Resources path (any extension), segments matched without case as Unity does
		internal static string FindFile(string path)
		{
			if (Root == null || string.IsNullOrEmpty(path)) return null;
			var parts = path.Replace('\\', '/').Split('/', StringSplitOptions.RemoveEmptyEntries);
			var dir = Root;
			for (int i = 0; i < parts.Length - 1; i++)
			{
				dir = Directory.Exists(dir) ? Directory.GetDirectories(dir).FirstOrDefault(d => string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase)) : null;
				if (dir == null) return null;
			}
			if (parts.Length == 0 || !Directory.Exists(dir)) return null;
			return Directory.GetFiles(dir).Where(f => !f.EndsWith(".meta") && string.Equals(Path.GetFileNameWithoutExtension(f), parts[^1], StringComparison.OrdinalIgnoreCase))
				.OrderBy(f => f).FirstOrDefault();
		}

		public static Object Load(string path) => Load(path, null);
		public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;

		static Object Load(string path, Type type)
		{
			if (path == null) return null;
			if (cache.TryGetValue((path, type), out var hit) && hit) return hit;
			Object o;
			var file = FindFile(path);
			if (file != null)
			{
				var text = File.ReadAllText(file);
				if (file.EndsWith(".json", StringComparison.OrdinalIgnoreCase) && (type == null || typeof(ScriptableObject).IsAssignableFrom(type)) && Json.AssetClass(text) != null)
					o = Json.LoadScriptableObject(text);
				else if (type == null || type.IsAssignableFrom(typeof(TextAsset))) o = new TextAsset(text);
				else o = Placeholder(type, LastPart(path));
			}
			else
			{
				// A path with no file yields a blank object of the asked type, or of the folder's
				// type, or a GameObject, where Unity returns null; TextAsset and ScriptableObject
				// requests still give null through Placeholder.
				var t = type ?? folderTypes.FirstOrDefault(f => path.StartsWith(f.prefix, StringComparison.OrdinalIgnoreCase)).type ?? typeof(GameObject);
				if (cache.TryGetValue((path, t), out hit) && hit) return cache[(path, type)] = hit;
				o = Placeholder(t, LastPart(path));
				if (o != null) cache[(path, t)] = o;
			}
			if (o == null) return null;
			o.name = LastPart(path); o.isAsset = true;
			return cache[(path, type)] = o;
		}

		// a blank asset of the asked type (a missing TextAsset or ScriptableObject stays null, as in Unity)
		internal static Object Placeholder(Type type, string name)
		{
			if (type == typeof(TextAsset) || typeof(ScriptableObject).IsAssignableFrom(type) || type.IsAbstract) return null;
			if (type == typeof(GameObject) || type == typeof(Object)) return new GameObject(name, true, true);
			if (typeof(Component).IsAssignableFrom(type)) return new GameObject(name, true, true).GetComponent(type);
			return Engine.MakeAsset(type, name);
		}

		public static T[] LoadAll<T>(string path) where T : Object
		{
			// Only sprites are made up: 32 blank ones named after the path's last part plus _0 to
			// _31, whatever the path, while any other type gives an empty array; Unity returns the
			// assets actually found.
			if (typeof(T) != typeof(Sprite)) return new T[0];
			if (!spriteSets.TryGetValue(path, out var set))
				spriteSets[path] = set = Enumerable.Range(0, 32).Select(i => (Sprite)Engine.MakeAsset(typeof(Sprite), LastPart(path) + "_" + i)).ToArray();
			return set.Cast<T>().ToArray();
		}

		public static void UnloadUnusedAssets() { }
	}

	public class AssetBundle : Object
	{
		readonly Dictionary<(string, Type), Object> assets = new Dictionary<(string, Type), Object>();
		/// <summary>
		/// Reads nothing and returns a bundle even when the file is absent, where Unity returns
		/// null.
		/// </summary>
		public static AssetBundle LoadFromFile(string path) => new AssetBundle { name = Path.GetFileName(path), isAsset = true };
		public T LoadAsset<T>(string name) where T : Object
		{
			if (!assets.TryGetValue((name, typeof(T)), out var o))
			{
				// Any asset name gives a blank object (null for TextAsset or ScriptableObject)
				// instead of Unity's null for a name the bundle lacks.
				o = Resources.Placeholder(typeof(T), Path.GetFileNameWithoutExtension(name));
				if (o != null) { o.name = Path.GetFileNameWithoutExtension(name); o.isAsset = true; }
				assets[(name, typeof(T))] = o;
			}
			return o as T;
		}
		/// <summary>
		/// Ignores the argument and frees nothing.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public static class JsonUtility
	{
		public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, Json.Options);
		public static string ToJson(object obj, bool prettyPrint) => JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? Json.Pretty : Json.Options);
	}

	// Unity's serializer rules for JSON: public and [SerializeField] fields, no properties, no engine object references.
	internal static class Json
	{
		internal static readonly JsonSerializerOptions Options = Make(false), Pretty = Make(true);

		static JsonSerializerOptions Make(bool indent) => new JsonSerializerOptions
		{
			IncludeFields = true, WriteIndented = indent, AllowTrailingCommas = true, ReadCommentHandling = JsonCommentHandling.Skip,
			TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { Modify } }
		};

		static void Modify(JsonTypeInfo ti)
		{
			if (ti.Kind != JsonTypeInfoKind.Object) return;
			for (int i = ti.Properties.Count - 1; i >= 0; i--)
			{
				var m = ti.Properties[i].AttributeProvider as MemberInfo;
				if (!(m is FieldInfo f) || f.IsDefined(typeof(NonSerializedAttribute)) || !Serializable(f.FieldType)) ti.Properties.RemoveAt(i);
			}
			for (var t = ti.Type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (f.IsDefined(typeof(SerializeField)) && Serializable(f.FieldType))
					{
						var p = ti.CreateJsonPropertyInfo(f.FieldType, f.Name);
						p.Get = f.GetValue; p.Set = f.SetValue;
						ti.Properties.Add(p);
					}
			if (ti.CreateObject == null && !ti.Type.IsAbstract && ti.Type.IsClass) { var t0 = ti.Type; ti.CreateObject = () => Activator.CreateInstance(t0, true); }
		}

		// the field types Unity's serializer writes (engine object references are left out here)
		static bool Serializable(Type t, bool inner = false) => t.IsPrimitive || t.IsEnum || t == typeof(string)
			|| (t.IsArray ? !inner && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), true)
			: t.IsGenericType ? !inner && t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0], true)
			: !typeof(Object).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false));

		internal static string AssetClass(string text)
		{
			try
			{
				using var doc = JsonDocument.Parse(text, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
				var first = doc.RootElement.ValueKind == JsonValueKind.Object ? doc.RootElement.EnumerateObject().FirstOrDefault() : default;
				return first.Name == "class" ? first.Value.GetString() : null;
			}
			catch (JsonException) { return null; }
		}

		internal static Object LoadScriptableObject(string text)
		{
			var cls = AssetClass(text);
			var asms = AppDomain.CurrentDomain.GetAssemblies();
			var type = asms.Select(a => a.GetType(cls)).FirstOrDefault(t => t != null)
				?? asms.SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(t => t != null).ToArray(); } })
					.FirstOrDefault(t => t.Name == cls && typeof(ScriptableObject).IsAssignableFrom(t))
				?? throw new InvalidOperationException("ScriptableObject class not found: " + cls);
			using var doc = JsonDocument.Parse(text, new JsonDocumentOptions { AllowTrailingCommas = true, CommentHandling = JsonCommentHandling.Skip });
			return doc.RootElement.TryGetProperty("fields", out var fields) ? (Object)fields.Deserialize(type, Options) : (Object)Activator.CreateInstance(type, true);
		}
	}
}
