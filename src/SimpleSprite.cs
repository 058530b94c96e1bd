/*
 * Builds a single quad sized to textureRect's width and height, centred on offset, with UVs that
 * cover textureRect. LateUpdate copies textureRect and offset into cached fields and rebuilds only
 * when one of them changed. The component owns a DontSave mesh and destroys it when disabled. Only
 * one copy may exist per GameObject.
 */
using UnityEngine;

[ExecuteInEditMode]
[AddComponentMenu("TorreNor/Simple Sprite")]
[RequireComponent(typeof( MeshFilter ))]
[RequireComponent(typeof( MeshRenderer ))]
public class SimpleSprite : MonoBehaviour {
	private Mesh _mesh;
	private Vector3[] _vertices;
	private Vector2[] _uv;
	private int[] _triangles;
	private Rect _textureRect = new Rect(0, 0, 1, 1);
	[TextureRectAttribute]
	public Rect textureRect = new Rect(0, 0, 1, 1);
	private Vector2 _offset = Vector2.zero;
	[TextureVector2Attribute]
	public Vector2 offset = Vector2.zero;

	public void Awake() {
		if( gameObject.GetComponents<SimpleSprite>().Length > 1 ) {
			DestroyImmediate(this);
			return;
		}
	}

	public void OnEnable() {
		UpdateMesh();
	}

	public void OnDisable() {
		GetComponent<MeshFilter>().mesh = null;
		DestroyImmediate(_mesh);
		_mesh = null;
	}

	public void Start() {
		UpdateMesh();
	}

	public void UpdateMesh() {
		if( _mesh == null ) {
			_vertices = new Vector3[4];
			// The vertices are top-left, top-right, bottom-left and bottom-right. Triangles 2,0,1
			// and 1,3,2 split the quad along the diagonal from 1 to 2.
			_triangles = new[] { 2, 0, 1, 1, 3, 2 };
			GetComponent<MeshFilter>().mesh = _mesh = new Mesh();
			_mesh.name = "Mesh_LinearFill";
			_mesh.hideFlags = HideFlags.DontSave;
		}

		// The quad's size is the rect's size in UV units. For example, width 0.5, height 0.25 and
		// offset (1, 0) give x from 0.75 to 1.25 and y from -0.125 to 0.125.
		_vertices = new[] {
				new Vector3(-0.5f * _textureRect.width + _offset.x, 0.5f * _textureRect.height + _offset.y, 0),
				new Vector3(0.5f * _textureRect.width + _offset.x, 0.5f * _textureRect.height + _offset.y, 0),
	
				new Vector3(-0.5f * _textureRect.width + _offset.x, -0.5f * _textureRect.height + _offset.y, 0),
				new Vector3(0.5f * _textureRect.width + _offset.x, -0.5f * _textureRect.height + _offset.y, 0)
			};

		_uv = new[] {
				new Vector2(_textureRect.x, _textureRect.y + _textureRect.height),
				new Vector2(_textureRect.x + _textureRect.width, _textureRect.y + _textureRect.height),
				
				new Vector2(_textureRect.x, _textureRect.y),
				new Vector2(_textureRect.x + _textureRect.width, _textureRect.y)
			};

		_mesh.vertices = _vertices;
		_mesh.uv = _uv;
		_mesh.triangles = _triangles;
		_mesh.RecalculateBounds();
	}

	public void LateUpdate() {
		bool needUpdate = false;

		if( _textureRect != textureRect ) {
			_textureRect = textureRect;
			needUpdate = true;
		}

		if( _offset != offset ) {
			_offset = offset;
			needUpdate = true;
		}

		if( needUpdate ) {
			UpdateMesh();
		}
	}
}
