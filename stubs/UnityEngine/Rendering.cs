// Stands in for the engine's rendering types as plain data (nothing is drawn): Mesh, MeshFilter, renderers, Material, Shader, textures, Sprite, TextAsset, Font, GL, Camera, Canvas.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Mesh : Object
	{
		Vector3[] _vertices = new Vector3[0];
		Vector2[] _uv = new Vector2[0];
		Color[] _colors = new Color[0];
		int[][] _indices = { new int[0] };
		// Arrays are stored and handed out as copies, so a member-wise clone shares nothing that can change.
		public Vector3[] vertices { get { return (Vector3[])_vertices.Clone(); } set { _vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone(); } }
		public Vector2[] uv { get { return (Vector2[])_uv.Clone(); } set { _uv = value == null ? new Vector2[0] : (Vector2[])value.Clone(); } }
		public Color[] colors { get { return (Color[])_colors.Clone(); } set { _colors = value == null ? new Color[0] : (Color[])value.Clone(); } }
		public int[] triangles { get { return GetIndices(0); } set { SetTriangles(value, 0); } }
		public int[] GetIndices(int submesh) { return submesh >= 0 && submesh < _indices.Length ? (int[])_indices[submesh].Clone() : new int[0]; }
		public void SetTriangles(int[] triangles, int submesh)
		{
			int[][] a = new int[Math.Max(_indices.Length, submesh + 1)][];
			for (int i = 0; i < a.Length; i++) a[i] = i < _indices.Length ? _indices[i] : new int[0];
			a[submesh] = triangles == null ? new int[0] : (int[])triangles.Clone();
			_indices = a;
		}
		/// <summary>
		/// Unity recomputes the mesh bounds from its vertices; this stub keeps no bounds, so the
		/// call does nothing.
		/// </summary>
		public void RecalculateBounds() { }
		internal Mesh Copy() { return new Mesh { _vertices = _vertices, _uv = _uv, _colors = _colors, _indices = _indices }; }
	}

	public class MeshFilter : Component
	{
		public Mesh sharedMesh;
		[NonSerialized] Mesh _own;
		[NonSerialized] MeshFilter _owner;
		// The first read gives this filter its own copy of the shared mesh (kept apart from clones by the owner check).
		public Mesh mesh
		{
			get
			{
				if (sharedMesh == null) return null;
				if (!ReferenceEquals(_owner, this) || !ReferenceEquals(_own, sharedMesh)) {
					_own = sharedMesh.Copy();
					_own.name = sharedMesh.name + " Instance";
					_owner = this;
					sharedMesh = _own;
				}
				return _own;
			}
			set { sharedMesh = value; _own = value; _owner = this; }
		}
	}

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Material sharedMaterial;
		[NonSerialized] Material _own;
		[NonSerialized] Renderer _owner;
		// The first read gives this renderer its own copy of the shared material (kept apart from clones by the owner check).
		public Material material
		{
			get
			{
				if (sharedMaterial == null) return null;
				if (!ReferenceEquals(_owner, this) || !ReferenceEquals(_own, sharedMaterial)) {
					_own = new Material(sharedMaterial);
					_own.name = sharedMaterial.name + " (Instance)";
					_owner = this;
					sharedMaterial = _own;
				}
				return _own;
			}
			set { sharedMaterial = value; _own = value; _owner = this; }
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class Shader : Object { }

	public class Material : Object
	{
		Dictionary<string, float> _floats = new Dictionary<string, float>();
		Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
		public Color color = Color.white;
		public Texture mainTexture;
		public Vector2 mainTextureOffset = Vector2.zero;
		public Vector2 mainTextureScale = Vector2.one;
		public Shader shader;

		Material() { }
		public Material(Shader shader) { this.shader = shader; }
		public Material(Material source)
		{
			name = source.name;
			color = source.color;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			shader = source.shader;
			_floats = source._floats;
			_textures = source._textures;
		}

		// Writes replace the tables, so copies and member-wise clones never share a change.
		public void SetFloat(string name, float value) { _floats = new Dictionary<string, float>(_floats); _floats[name] = value; }
		public float GetFloat(string name) { float v; return _floats.TryGetValue(name, out v) ? v : 0; }
		public void SetTexture(string name, Texture value) { _textures = new Dictionary<string, Texture>(_textures); _textures[name] = value; }
		public Texture GetTexture(string name) { Texture t; return _textures.TryGetValue(name, out t) ? t : null; }
		/// <summary>
		/// Unity makes the pass active for later GL drawing and can return false; this stub does
		/// nothing and always returns true.
		/// </summary>
		public bool SetPass(int pass) { return true; }
	}

	public class Texture : Object
	{
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D() { }
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }

	public class TextAsset : Object
	{
		string _text = "";
		public TextAsset() { }
		public TextAsset(string text) { _text = text ?? ""; }
		public string text { get { return _text; } }
		public override string ToString() { return _text; }
	}

	public class Font : Object
	{
		public string[] fontNames = new string[0];
		public Font() { }
		public Font(string name) { this.name = name; fontNames = new[] { name }; }
	}

	/// <summary>
	/// Unity's GL calls draw geometry in immediate mode; every call here does nothing, so no
	/// drawing happens.
	/// </summary>
	public static class GL
	{
		public const int QUADS = 7;
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void TexCoord(Vector3 v) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> _all = new List<Camera>();
		public Color backgroundColor = new Color(0.192f, 0.302f, 0.475f, 0);
		public float orthographicSize = 5;

		// The first enabled camera of an active object.
		public static Camera main
		{
			// Unity also requires the camera's tag to be MainCamera; this stub ignores tags and
			// takes the first match in creation order.
			get
			{
				foreach (Camera c in _all)
					if (c != null && c.enabled && c.gameObject != null && c.gameObject.activeInHierarchy) return c;
				return null;
			}
		}

		internal override void EngineCreated() { _all.Add(this); }
		internal override void EngineDestroyed() { _all.Remove(this); }
	}

	public class Canvas : Behaviour
	{
		public RenderMode renderMode = RenderMode.ScreenSpaceOverlay;
		public float scaleFactor = 1;
		public float referencePixelsPerUnit = 100;
		public Camera worldCamera;

		// No canvas above this one in the tree.
		public bool isRootCanvas
		{
			get
			{
				for (Transform t = transform.parent; t != null; t = t.parent)
					if (t.GetComponent<Canvas>() != null) return false;
				return true;
			}
		}
	}
}
