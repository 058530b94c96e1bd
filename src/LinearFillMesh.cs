/*
 * Builds a unit quad split at a fill fraction into an active-coloured part and an
 * inactive-coloured part, either horizontally or vertically. LateUpdate copies the public fields
 * into private cached ones and rebuilds the mesh only when a value changed. UpdateMesh creates the
 * mesh on first need and assigns it to the MeshFilter. OnDisable destroys the mesh.
 */
using System;
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("TorreNor/Linear Fill")]
[RequireComponent(typeof( MeshFilter ))]
[RequireComponent(typeof( MeshRenderer ))]
public class LinearFillMesh : MonoBehaviour {
	public enum TYPE {
		HORIZONTAL,
		VERTICAL
	}

	/// <summary>
	/// The underscore fields hold the values the mesh was last built from, and LateUpdate compares
	/// them with the public fields.
	/// </summary>
	private TYPE _type = TYPE.HORIZONTAL;
	public TYPE type = TYPE.HORIZONTAL;
	private Mesh _mesh;
	private Vector3[] _vertices;
	private Vector2[] _uv;
	private Color[] _colors;
	private int[] _triangles;
	private float _fill = 0.75f;
	[Range(0, 1)]
	public float fill = 0.75f;
	private Color _activeColor = Color.white;
	public Color activeColor = Color.white;
	private Color _inactiveColor = Color.clear;
	public Color inactiveColor = Color.clear;
	private Rect _textureRect = new Rect(0, 0, 1, 1);
	[TextureRectAttribute]
	public Rect textureRect = new Rect(0, 0, 1, 1);

	public void Awake() {
		// Only one copy is allowed per GameObject. A second copy removes itself, because both
		// would write the same MeshFilter.
		if( gameObject.GetComponents<LinearFillMesh>().Length > 1 ) {
			DestroyImmediate(this);
			return;
		}
	}

	/// <summary>
	/// OnEnable and Start build from the underscore fields, so public values that differ from them
	/// take effect at the first LateUpdate.
	/// </summary>
	public void OnEnable() {
		UpdateMesh();
	}

	public void OnDisable() {
		// The mesh is DontSave and owned here, so it is destroyed explicitly. UpdateMesh makes a
		// new one on the next enable.
		GetComponent<MeshFilter>().mesh = null;
		DestroyImmediate(_mesh);
		_mesh = null;
	}

	public void Start() {
		UpdateMesh();
	}

	public void UpdateMesh() {
		if( _mesh == null ) {
			_vertices = new Vector3[8];
			// The two quads share the split edge. Vertices 0, 1, 4 and 5 form the active part, and
			// 2, 3, 6 and 7 form the rest. Vertices 1 and 2, and 5 and 6, sit at the same spot so
			// that each part keeps its own colour.
			_triangles = new[] { 0, 1, 4, 4, 1, 5, 2, 3, 6, 6, 3, 7 };
			GetComponent<MeshFilter>().mesh = _mesh = new Mesh();
			_mesh.name = "Mesh_LinearFill";
			_mesh.hideFlags = HideFlags.DontSave;
		}

		_colors = new[] {
			_activeColor,
			_activeColor,
			_inactiveColor,
			_inactiveColor,
			
			_activeColor,
			_activeColor,
			_inactiveColor,
			_inactiveColor
		};

		if( _type == TYPE.HORIZONTAL ) {
			// For example, fill 0.25 puts the split at x = -0.25 and the UV split at a quarter of
			// textureRect's width, so the texture is cut rather than stretched.
			_vertices = new[] {
				new Vector3(-0.5f, 0.5f, 0),
				new Vector3(-0.5f + _fill, 0.5f, 0),
				new Vector3(-0.5f + _fill, 0.5f, 0),
				new Vector3(0.5f, 0.5f, 0),

				new Vector3(-0.5f, -0.5f, 0),
				new Vector3(-0.5f + _fill, -0.5f, 0),
				new Vector3(-0.5f + _fill, -0.5f, 0),
				new Vector3(0.5f, -0.5f, 0)
			};
			_uv = new[] {
				new Vector2(_textureRect.x, _textureRect.y + _textureRect.height),
				new Vector2(_textureRect.x + _fill * _textureRect.width, _textureRect.y + _textureRect.height),
				new Vector2(_textureRect.x + _fill * _textureRect.width, _textureRect.y + _textureRect.height),
				new Vector2(_textureRect.x + _textureRect.width, _textureRect.y + _textureRect.height),
				
				new Vector2(_textureRect.x, _textureRect.y),
				new Vector2(_textureRect.x + _fill * _textureRect.width, _textureRect.y),
				new Vector2(_textureRect.x + _fill * _textureRect.width, _textureRect.y),
				new Vector2(_textureRect.x + _textureRect.width, _textureRect.y)
			};
		}
		else {
			// The vertical mode fills from the bottom: the split row is at y = fill - 0.5, and the
			// UVs are split at fill * height.
			_vertices = new[] {
				new Vector3(-0.5f, -0.5f, 0),
				new Vector3(-0.5f, _fill - 0.5f, 0),
				new Vector3(-0.5f, _fill - 0.5f, 0),
				new Vector3(-0.5f, 0.5f, 0),

				new Vector3(0.5f, -0.5f, 0),
				new Vector3(0.5f, _fill - 0.5f, 0),
				new Vector3(0.5f, _fill - 0.5f, 0),
				new Vector3(0.5f, 0.5f, 0)
			};
			_uv = new[] {
				new Vector2(_textureRect.x, _textureRect.y),
				new Vector2(_textureRect.x, _textureRect.y + _fill * _textureRect.height),
				new Vector2(_textureRect.x, _textureRect.y + _fill * _textureRect.height),
				new Vector2(_textureRect.x, _textureRect.y + _textureRect.height),
				
				new Vector2(_textureRect.x + _textureRect.width, _textureRect.y),
				new Vector2(_textureRect.x + _textureRect.width, _textureRect.y + _fill * _textureRect.height),
				new Vector2(_textureRect.x + _textureRect.width, _textureRect.y + _fill * _textureRect.height),
				new Vector2(_textureRect.x + _textureRect.width, _textureRect.y + _textureRect.height)
			};
		}

		_mesh.vertices = _vertices;
		_mesh.colors = _colors;
		_mesh.uv = _uv;
		_mesh.triangles = _triangles;
		_mesh.RecalculateBounds();
	}

	public void LateUpdate() {
		bool needUpdate = false;

		if( _fill != fill ) {
			// The clamp is written back, so a value of 1.3 set in the inspector becomes 1.
			fill = Mathf.Clamp(fill, 0, 1);
			_fill = fill;
			needUpdate = true;
		}

		if( _activeColor != activeColor ) {
			_activeColor = activeColor;
			needUpdate = true;
		}

		if( _inactiveColor != inactiveColor ) {
			_inactiveColor = inactiveColor;
			needUpdate = true;
		}

		if( _type != type ) {
			_type = type;
			needUpdate = true;
		}

		if( _textureRect != textureRect ) {
			_textureRect = textureRect;
			needUpdate = true;
		}

		if( needUpdate ) {
			UpdateMesh();
		}
	}
}
