// Stand-in for the Unity engine and TextMeshPro: renderers, camera, animator, particles, text mesh, sorting group, tilemaps
// and TextMeshPro's text (no drawing).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SpriteMaskInteraction { None }

	public class Renderer : Component
	{
		Material mat;
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingLayerID { get; set; }
		public int sortingOrder { get; set; }
		public Material material { get => mat ??= new Material { name = "Default-Material" }; set => mat = value; }
		/// <summary>
		/// Always an empty box in this stub, whereas Unity gives the renderer's world-space bounds.
		/// </summary>
		public virtual Bounds bounds => new Bounds();
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite { get; set; }
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
		public bool flipY { get; set; }
		public SpriteMaskInteraction maskInteraction { get; set; }
		/// <summary>
		/// Takes the sprite's pixel size at a fixed 100 pixels per unit and ignores position and
		/// scale, whereas Unity uses the sprite's own pixels-per-unit and the transform.
		/// </summary>
		public override Bounds bounds => new Bounds { size = sprite ? new Vector3(sprite.rect.width / 100f, sprite.rect.height / 100f, 0) : Vector3.zero };
	}

	public class Camera : Behaviour
	{
		public float orthographicSize { get; set; } = 5f;
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		public float nearClipPlane { get; set; } = 0.3f;
	}

	public struct AnimatorStateInfo
	{
		internal string state;
		public float normalizedTime { get; internal set; }
		public bool IsName(string name) => state == name;
	}

	// Keeps the state it was told to play; every state lasts 1 s, so normalizedTime passes 1 after 60 frames.
	public class Animator : Behaviour
	{
		string state = "";
		float time;	// summed frame by frame in float, as Unity does: it passes 1 on a frame rather than landing on it
		public float speed { get; set; } = 1f;
		public RuntimeAnimatorController runtimeAnimatorController { get; set; }
		public void Play(string stateName) => Play(stateName, -1, float.NegativeInfinity);
		public void Play(string stateName, int layer, float normalizedTime)
		{
			if (!float.IsNegativeInfinity(normalizedTime)) time = normalizedTime;
			else if (stateName != state) time = 0;
			state = stateName;
		}
		/// <summary>
		/// Stores fixedTime as the normalized time, so it matches Unity, which counts fixedTime in
		/// seconds, only for a 1 s clip: 0.5 on a 2 s clip gives 0.5 here and 0.25 in Unity.
		/// </summary>
		public void PlayInFixedTime(string stateName, int layer, float fixedTime) { state = stateName; time = float.IsNegativeInfinity(fixedTime) ? 0 : fixedTime; }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { state = state, normalizedTime = time };
		internal static readonly System.Collections.Generic.Dictionary<string, float> clipLength = new System.Collections.Generic.Dictionary<string, float>();
		public void Update(float deltaTime) => time += deltaTime * speed / (clipLength.TryGetValue(gameObject.name, out float s) ? s : 1f);
		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name) h = h * 31 + c; return h; } }
		internal override void Tick() { if (enabled) Update(Time.deltaTime); }
	}

	// A blank particle system: alive for 1 s after it is made.
	public class ParticleSystem : Component
	{
		int start = Time.frameCount;
		public bool IsAlive() => Time.frameCount - start < 60;
	}

	public class TextMesh : Component { public string text { get; set; } }
}

namespace UnityEngine.Rendering
{
	public class SortingGroup : Behaviour
	{
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
	}
}

namespace UnityEngine.Tilemaps
{
	public class TileBase : Object { }

	public class Tilemap : Component
	{
		internal readonly Dictionary<Vector3Int, TileBase> tiles = new Dictionary<Vector3Int, TileBase>();
		readonly Dictionary<Vector3Int, Color> colors = new Dictionary<Vector3Int, Color>();
		public void SetTile(Vector3Int position, TileBase tile) { if (tile == null) tiles.Remove(position); else tiles[position] = tile; }
		public TileBase GetTile(Vector3Int position) => tiles.TryGetValue(position, out var t) ? t : null;
		public void ClearAllTiles() { tiles.Clear(); colors.Clear(); }
		public void SetColor(Vector3Int position, Color color) => colors[position] = color;
		public void BoxFill(Vector3Int position, TileBase tile, int startX, int startY, int endX, int endY)
		{
			for (int x = startX; x <= endX; x++) for (int y = startY; y <= endY; y++) SetTile(new Vector3Int(x, y, position.z), tile);
		}
	}
}

namespace TMPro
{
	public abstract class TMP_Text : UnityEngine.Behaviour
	{
		public string text { get; set; }
		public void SetText(string text) => this.text = text;
	}
	public class TextMeshPro : TMP_Text { }
	public class TMP_FontAsset : UnityEngine.Object { }
}
