/*
 * Builds the level's shelves and decorations from the layout in GameLogic, and converts between
 * grid cells and world coordinates. Generate destroys the previous container, clears the Shelf and
 * Node data, adds one textured strip per shelf position, places each decoration whose name matches
 * a prefab, then calls Node.Analyze once all shelves exist. The static entry points work only
 * while an instance is awake, since they reach its prefabs through _this. The cell helpers map
 * column 5.5 and row 3.5 to the world origin, with rows growing downward. The last two helpers
 * give projectile positions at a time measured from launch.
 */
using UnityEngine;

public class PathClass : MonoBehaviour
{
    private const float D_Y = 40.0f;
    public GameObject shelfPrefab;
    public GameObject[] shelfStuff;

    /// <summary>
    /// Set in Awake and cleared in OnDestroy; Clear and Generate do nothing while it is null.
    /// </summary>
    private static PathClass _this = null;
    private static GameObject _container = null;

    GameObject AddAndSetupShelf(int x, int y, int width)
    {
        Shelf.Add(new Shelf(x, y, width));

        var sh = Instantiate(shelfPrefab) as GameObject;
        // The centre of a shelf of width w starting at x is cell x + (w - 1)/2; for example, x 2
        // and width 3 give 3. Depth falls 0.001 per row, so rows sort apart.
        sh.transform.position = XYToCellBottom(x + 0.5f * width - 0.5f, y) + new Vector3(0.0f, -0.615f * CONST.CELL_SIZE.y, 0.9f - 0.001f * y);
        sh.transform.localScale = new Vector3(CONST.CELL_SIZE.x * width, CONST.CELL_SIZE.y * 0.8f, 1.0f);
        sh.transform.parent = _container.transform;

        var mesh = new Mesh();
        // The shelf is 2 × width quads, each with 4 vertices and 6 triangle indices, across local
        // x from -0.5 to 0.5.
        var vertices = new Vector3[width * 2 * 4];
        var uvs = new Vector2[width * 2 * 4];
        var triangles = new int[width * 2 * 6];
        var top = 1.0f;
        var bot = 0.0f;
        var part = 1.0f / (width * 2);
        for (var i = 0; i < width * 2; i++)
        {
            if (i == 0)
            {
                // The first quad reaches 0.2 of a quad further left than the shelf, and the last
                // one likewise to the right.
                vertices[i * 4 + 0] = new Vector3((i + 0.0f - 0.2f) * part - 0.5f, bot, 0);
                vertices[i * 4 + 1] = new Vector3((i + 0.0f - 0.2f) * part - 0.5f, top, 0);
                vertices[i * 4 + 2] = new Vector3((i + 1.0f + 0.0f) * part - 0.5f, top, 0);
                vertices[i * 4 + 3] = new Vector3((i + 1.0f + 0.0f) * part - 0.5f, bot, 0);

                // End caps pick one of two atlas regions at random, one taken from the top half
                // and one mirrored from the bottom half.
                if (Random.value > 0.5f)
                {
                    uvs[i * 4 + 0] = new Vector2(0.0f, 0.5f);
                    uvs[i * 4 + 1] = new Vector2(0.0f, 1.0f);
                    uvs[i * 4 + 2] = new Vector2(0.375f + 0.0f, 1.0f);
                    uvs[i * 4 + 3] = new Vector2(0.375f + 0.0f, 0.5f);
                }
                else
                {
                    uvs[i * 4 + 0] = new Vector2(1.0f + 0.000f, 0.0f);
                    uvs[i * 4 + 1] = new Vector2(1.0f + 0.000f, 0.5f);
                    uvs[i * 4 + 2] = new Vector2(0.625f + 0.000f, 0.5f);
                    uvs[i * 4 + 3] = new Vector2(0.625f + 0.000f, 0.0f);
                }

            }
            else
                if (i == width * 2 - 1)
            {
                vertices[i * 4 + 0] = new Vector3((i + 0.0f + 0.0f) * part - 0.5f, bot, 0);
                vertices[i * 4 + 1] = new Vector3((i + 0.0f + 0.0f) * part - 0.5f, top, 0);
                vertices[i * 4 + 2] = new Vector3((i + 1.0f + 0.2f) * part - 0.5f, top, 0);
                vertices[i * 4 + 3] = new Vector3((i + 1.0f + 0.2f) * part - 0.5f, bot, 0);

                if (Random.value > 0.5f)
                {
                    uvs[i * 4 + 0] = new Vector2(0.625f + 0.000f, 0.000f);
                    uvs[i * 4 + 1] = new Vector2(0.625f + 0.000f, 0.500f);
                    uvs[i * 4 + 2] = new Vector2(1.000f + 0.000f, 0.500f);
                    uvs[i * 4 + 3] = new Vector2(1.000f + 0.000f, 0.000f);
                }
                else
                {
                    uvs[i * 4 + 0] = new Vector2(0.375f + 0.0f, 0.5f);
                    uvs[i * 4 + 1] = new Vector2(0.375f + 0.0f, 1.0f);
                    uvs[i * 4 + 2] = new Vector2(0.000f + 0.0f, 1.0f);
                    uvs[i * 4 + 3] = new Vector2(0.000f + 0.0f, 0.5f);
                }
            }
            else
            {
                vertices[i * 4 + 0] = new Vector3((i + 0) * part - 0.5f, bot, 0);
                vertices[i * 4 + 1] = new Vector3((i + 0) * part - 0.5f, top, 0);
                vertices[i * 4 + 2] = new Vector3((i + 1) * part - 0.5f, top, 0);
                vertices[i * 4 + 3] = new Vector3((i + 1) * part - 0.5f, bot, 0);

                // Min guards against Random.value being exactly 1. Regions r 0 and 1 lie in the
                // top half at u 0.375 to 1.0; r 2 and 3 lie in the bottom half at u 0 to 0.625;
                // each is 0.3125 wide. Example: r 2 gives u from 0 to 0.3125 with v from 0 to 0.5.
                var r = Mathf.Min(Mathf.FloorToInt(Random.value * 4), 3);
                if (Random.value > 0.5f)
                {
                    uvs[i * 4 + 0] = new Vector2(r * 0.3125f + (r >= 2 ? -0.625f : 0.375f), r < 2 ? 0.5f : 0.0f);
                    uvs[i * 4 + 1] = new Vector2(r * 0.3125f + (r >= 2 ? -0.625f : 0.375f), r < 2 ? 1.0f : 0.5f);
                    uvs[i * 4 + 2] = new Vector2((r + 1) * 0.3125f + (r >= 2 ? -0.625f : 0.375f), r < 2 ? 1.0f : 0.5f);
                    uvs[i * 4 + 3] = new Vector2((r + 1) * 0.3125f + (r >= 2 ? -0.625f : 0.375f), r < 2 ? 0.5f : 0.0f);
                }
                else
                {
                    uvs[i * 4 + 0] = new Vector2((r + 1) * 0.3125f + (r >= 2 ? -0.625f : 0.375f), r < 2 ? 0.5f : 0.0f);
                    uvs[i * 4 + 1] = new Vector2((r + 1) * 0.3125f + (r >= 2 ? -0.625f : 0.375f), r < 2 ? 1.0f : 0.5f);
                    uvs[i * 4 + 2] = new Vector2(r * 0.3125f + (r >= 2 ? -0.625f : 0.375f), r < 2 ? 1.0f : 0.5f);
                    uvs[i * 4 + 3] = new Vector2(r * 0.3125f + (r >= 2 ? -0.625f : 0.375f), r < 2 ? 0.5f : 0.0f);
                }
            }
            // Two triangles per quad, 0-1-2 and 2-3-0.
            triangles[i * 6 + 0] = i * 4;
            triangles[i * 6 + 1] = i * 4 + 1;
            triangles[i * 6 + 2] = i * 4 + 2;
            triangles[i * 6 + 3] = i * 4 + 2;
            triangles[i * 6 + 4] = i * 4 + 3;
            triangles[i * 6 + 5] = i * 4 + 0;
        }

        mesh.vertices = vertices;
        mesh.uv = uvs;
        mesh.triangles = triangles;

        sh.GetComponent<MeshFilter>().mesh = mesh;

        return sh;
    }

    public void Awake()
    {
        _this = this;
    }

    public void OnDestroy()
    {
        _this = null;
    }

    public static void Clear()
    {
        if (_this == null)
            return;

        // Unity's Destroy takes effect at the end of the frame, and Generate replaces the
        // reference right after.
        if (_container != null)
            Destroy(_container);
    }

    public static bool Generate()
    {
        if (_this == null)
            return false;

        Clear();

        _container = new GameObject("Shelfs");
        _container.transform.parent = _this.transform;

        // Both are cleared before any shelf is added, since AddAndSetupShelf registers each new
        // Shelf.
        Shelf.Clear();
        Node.Clear();

        foreach (var pos in GameLogic.shelfPositions)
        {
            _this.AddAndSetupShelf(pos.x, pos.y, pos.width);
        }

        foreach (var mo in GameLogic.shelfStuffs)
        {
            // Every prefab whose name matches is placed, so a name shared by two prefabs places
            // both.
            foreach (var pre in _this.shelfStuff)
            {
                if (pre.name == mo.name)
                {
                    var go = Instantiate(pre) as GameObject;
                    go.transform.position = XYToCellBottom(mo.x, mo.y) + new Vector3(0.0f, 0.0f, 0.9f - 0.001f * (mo.y + 0.5f));
                    go.transform.localScale = Vector3.Scale(go.transform.localScale,
                        new Vector3(3.2f * CONST.CELL_RADIUS * mo.scale * (mo.flip ? -1.0f : 1.0f), 3.2f * CONST.CELL_RADIUS * mo.scale, 1.0f));
                    go.transform.parent = _container.transform;
                }
            }
        }

        // Runs last so it sees every shelf added above.
        Node.Analyze();

        return true;
    }

    public void Update()
    {
    }

    public static Vector3 NodeToCellCenter(Node node)
    {
        return new Vector3(XToCellCenterX(node.x), YToCellCenterY(node.y), 0.0f);
    }

    public static Vector3 NodeToCellBottom(Node node)
    {
        return new Vector3(XToCellCenterX(node.x), YToCellBottomY(node.y), 0.0f);
    }

    public static Vector3 XYToCellCenter(float x, float y)
    {
        return new Vector3(XToCellCenterX(x), YToCellCenterY(y), 0.0f);
    }

    public static Vector3 XYToCellBottom(float x, float y)
    {
        return new Vector3(XToCellCenterX(x), YToCellBottomY(y), 0.0f);
    }

    public static float XToCellLeftX(float x)
    {
        return XToCellCenterX(x - 0.5f);
    }

    public static float XToCellCenterX(float x)
    {
        // Column 5.5 maps to world x 0; for example, column 0 lands at -5.5 cell widths.
        return (x - 5.5f) * CONST.CELL_SIZE.x;
    }

    public static float XToCellRightX(float x)
    {
        return XToCellCenterX(x + 0.5f);
    }

    public static float YToCellBottomY(float y)
    {
        // Since y grows downward, the bottom edge is half a row further down.
        return YToCellCenterY(y + 0.5f);
    }

    public static float YToCellCenterY(float y)
    {
        // Row 3.5 maps to world y 0, and higher rows sit lower in the world.
        return (3.5f - y) * CONST.CELL_SIZE.y;
    }

    public static float YToCellTopY(float y)
    {
        return YToCellCenterY(y - 0.5f);
    }

    /// <summary>
    /// Inverse of XToCellCenterX, and CellCenterYToY likewise inverts YToCellCenterY.
    /// </summary>
    public static float CellCenterXToX(float x)
    {
        return x / CONST.CELL_SIZE.x + 5.5f;
    }

    public static float CellCenterYToY(float y)
    {
        return 3.5f - y / CONST.CELL_SIZE.y;
    }

    public static Vector3 CalculatePositionParabola(Vector3 startPosition, Vector3 startVelocity, float time)
    {
        // Gives p0 + v·t + ½·g·t², with time measured from launch, so the result does not depend
        // on frame rate.
        var dPos = (startVelocity + 0.5f * CONST.GRAVITY * time) * time;
        return startPosition + dPos;
    }

    public static Vector3 CalculatePositionLine(Vector3 startPosition, Vector3 startVelocity, float time)
    {
        var dPos = startVelocity * time;
        return startPosition + dPos;
    }
}
