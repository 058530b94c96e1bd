/*
 * Builds a unit-square mesh centered on the origin whose vertex colors draw a pie fill. The sector
 * swept counterclockwise from the top up to fill×360° gets activeColor, and the rest gets
 * inactiveColor. LateUpdate compares the public fields with private copies and calls UpdateMesh
 * only on a change. UpdateMesh allocates the arrays and the Mesh once, then rewrites vertices,
 * colors, the end-point UV and triangles. OnDisable destroys the mesh, so OnEnable builds it
 * again.
 */
using UnityEngine;

[RequireComponent (typeof (MeshRenderer))]
[RequireComponent (typeof (MeshFilter))]
[ExecuteInEditMode]
[AddComponentMenu ("TorreNor/Circle Fill")]
public class CircleFillMesh : MonoBehaviour
{
	private Mesh _mesh;
	private Vector3[] _vertices;
	private Vector2[] _uv;
	private Color[] _colors;
	private int[] _triangles;
	/// <summary>
	/// UpdateMesh reads only these private copies; the public fields reach it once LateUpdate
	/// copies them.
	/// </summary>
	private float _fill = .75f;

	[Range (0, 1)]
	public float fill = .75f;

	private Color _activeColor = Color.white;
	public Color activeColor = Color.white;
	private Color _inactiveColor = Color.clear;
	public Color inactiveColor = Color.clear;

	public void Awake ()
	{
		// A copy whose Awake runs while another copy is on the object removes itself at once.
		if (this.gameObject.GetComponents<CircleFillMesh>().Length > 1) // in order to avoid a few components, who's behind another
		{
			DestroyImmediate (this);
			return;
		}
	}
	public void OnEnable ()
	{
		UpdateMesh ();
	}
	public void OnDisable ()
	{
		this.GetComponent<MeshFilter> ().mesh = null;
		DestroyImmediate (_mesh);
		_mesh = null;
	}

	public void Start ()
	{
		UpdateMesh();
	}
	public void UpdateMesh ()
	{
		// генерация вершин, цветов и uv каждого треугольника
		if (_mesh == null) // one-time generation
		{
			_vertices = new Vector3 [10]; // 2 cap vertices + 8 edge vertices
			_colors = new Color [10]; // 2 cap colors + 8 edge colors
			// 2 cap uv + 8 edge uv
			Vector2[] square = new Vector2 [7]
			{
				new Vector2 (0, 1),
				new Vector2 (0, 0),
				new Vector2 (1, 0),
				new Vector2 (1, 1),
				new Vector2 (.5f, .5f),
				new Vector2 (.5f, 1),
				Vector2.zero
			};
			_uv = new Vector2[] {square[4], square[4], square[5], square[0], square[1], square[2], square[3], square[5], square[6], square[6]};
			_triangles = new int [3*7]; // 7 triangles

			// area mesh
			this.GetComponent<MeshFilter>().mesh = _mesh = new Mesh ();
			_mesh.name = "Mesh_CircleFill";
			_mesh.hideFlags = HideFlags.DontSave;
		}

		// генерация вершин и цветов
		Vector3[] circle = new Vector3[]
		{
			new Vector3 (0, 0, 0), // центр
			new Vector3 (0, .5f, 0), // верх
			new Vector3 (-.5f, .5f, 0), // лево-верх
			new Vector3 (-.5f, -.5f, 0), // лево-низ
			new Vector3 (.5f, -.5f, 0), // право-низ
			new Vector3 (.5f, .5f, 0), // право-верх
			Vector3.zero // конец круга
		};
		// End point of the fill on the square's border: the direction fill×360° counterclockwise
		// from up, scaled so its larger component is 0.5, e.g. fill 0.75 gives (0.5, 0).
		circle[6] = new Vector3 (-Mathf.Sin (_fill*2*Mathf.PI), Mathf.Cos (_fill*2*Mathf.PI), 0);
		if (Mathf.Abs(circle[6].x) >= Mathf.Abs(circle[6].y))
			circle[6] *= .5f / Mathf.Abs(circle[6].x);
		else
			circle[6] *= .5f / Mathf.Abs(circle[6].y);

		// Counts the corners passed, which lie at eighths 1, 3, 5 and 7: fill 0.75 gives ceil(2.5)
		// = 3, fill 0 gives 0, and fill 1 gives 4.
		int fillIndex = (int)Mathf.Ceil ((_fill-1/8f) * 4);
		Color edgeColor = _activeColor;
		// Center and end point each get an inactive and an active copy, so colors switch sharply
		// instead of blending across the boundary.
		_vertices[0] = circle[0]; _colors[0] = _inactiveColor;
		_vertices[1] = circle[0]; _colors[1] = edgeColor;
		_vertices[2] = circle[1]; _colors[2] = edgeColor;
		_vertices[3] = circle[2]; _colors[3] = fillIndex < 1 ? _inactiveColor : edgeColor;
		_vertices[4] = circle[3]; _colors[4] = fillIndex < 2 ? _inactiveColor : edgeColor;
		_vertices[5] = circle[4]; _colors[5] = fillIndex < 3 ? _inactiveColor : edgeColor;
		_vertices[6] = circle[5]; _colors[6] = fillIndex < 4 ? _inactiveColor : edgeColor;
		_vertices[7] = circle[1]; _colors[7] = fillIndex < 5 ? _inactiveColor : edgeColor;
		_vertices[8] = circle[6]; _colors[8] = edgeColor;
		_vertices[9] = circle[6]; _colors[9] = _inactiveColor;

		_uv[8] = _uv[9] = new Vector2(.5f + circle[6].x, .5f + circle[6].y);

		// последовательный список точек для составления треугольников
		System.Collections.Generic.List<int> list = new System.Collections.Generic.List<int>();
		// Edge vertices in counterclockwise order, with both end-point copies spliced in after
		// vertex fillIndex+2, e.g. for fill 0.75: 2,3,4,5,8,9,6,7.
		for (int i = 0; i < 6; i++)
		{
			list.Add (i+2);
			if (i == fillIndex)
			{
				list.Add (8);
				list.Add (9);
			}
		}

        for (int i = 0; i < 7; i++)
        {
            // Triangles up to fillIndex fan from the active center and later ones from the
            // inactive center; the triangle spanning 8 and 9 has zero area.
            bool flag = i <= fillIndex;
            _triangles[i*3] = flag ? 1 : 0;
            _triangles[i*3+1] = list[i+1];
            _triangles[i*3+2] = list[i];
        }		

		_mesh.vertices = _vertices;
		_mesh.colors = _colors;
		_mesh.uv = _uv;
		_mesh.triangles = _triangles;
		_mesh.RecalculateBounds ();
	}
	public void LateUpdate ()
	{
		bool flagUpdate = false;
		if (_fill != fill)
		{
			// Clamping writes out-of-range input back into the public field before it is copied.
			fill = Mathf.Clamp (fill, 0, 1);
			_fill = fill;
			flagUpdate = true;
		}
		if (_activeColor != activeColor)
		{
			_activeColor = activeColor;
			flagUpdate = true;
		}
		if (_inactiveColor != inactiveColor)
		{
			_inactiveColor = inactiveColor;
			flagUpdate = true;
		}
		if (flagUpdate)
		{
			UpdateMesh ();
		}
	}
}
