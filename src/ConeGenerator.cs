/*
 * Builds a double-sided open cone or frustum mesh from inspector values and assigns it to the
 * attached MeshFilter. Ticking remake in the inspector fires OnValidate, which clears the flag and
 * rebuilds through Test2. Test2 lays out pointsAlongLength rings of pointsInCircle vertices each,
 * then copies the grid into a second half that has negated normals and mirrored UVs so the surface
 * shows from both sides. Test3 builds a similar two-sided grid from fixed sizes, with a radius
 * that grows column by column.
 */
using UnityEngine;

public class ConeGenerator : MonoBehaviour
{
    /// <summary>
    /// Radius of the first ring, which sits at y = 0; outerRadius is the radius of the last ring,
    /// at y = -length.
    /// </summary>
    public float innerRadius;
    public float outerRadius;
    public float length;
    /// <summary>
    /// Acts as a one-shot button: OnValidate resets it before rebuilding, so each tick causes one
    /// rebuild.
    /// </summary>
    public bool remake;
    public int pointsInCircle = 15;
    public int pointsAlongLength = 5;
    Vector3[] vertices;
    Mesh mesh;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Unity calls this in the editor when an inspector value changes, so building here refreshes
    /// the mesh without entering play mode.
    /// </summary>
    void OnValidate()
    {
        if (remake)
        {
            remake = false;
            Test2();
        }
    }

    void Test3()
    {
        MeshFilter mf = GetComponent<MeshFilter>();
        mesh = new Mesh();
        mf.mesh = mesh;
        float width = 1;
        float height = 1;
        int pointsWidth = 15;
        int pointsHeight = 5;
        // One side's vertex count; the second side's copies start at this offset, so vertex k and
        // k + pointsNumber share a position.
        int pointsNumber = pointsWidth * pointsHeight;
        int squares = (pointsWidth - 1) * (pointsHeight - 1);
        Vector3 start = new Vector3(0, (pointsHeight - 1) * height / 2);
        vertices = new Vector3[pointsNumber * 2];
        Vector3[] normals = new Vector3[pointsNumber * 2];
        Vector2[] uvs = new Vector2[pointsNumber * 2];
        int trianglesPerSide = 6 * squares;
        int[] triangles = new int[trianglesPerSide * 2];
        // r starts at 0 and closes a tenth of the gap to width after each column (0, 0.1, 0.19,
        // 0.271, ...), so the columns curl outward as a spiral.
        float r = 0;
        for (int j = 0; j < pointsWidth; j++)
        {
            for (int i = 0; i < pointsHeight; i++)
            {
                int index = j + i * pointsWidth;

                float angle = j * Mathf.PI * 2 / pointsWidth;
                float x = Mathf.Cos(angle) * r;
                float z = Mathf.Sin(angle) * r;

                vertices[index] = new Vector3(x, -i * height, z) + start;
                normals[index] = new Vector3(x + 1, 0, z + 1).normalized;

                vertices[index + pointsNumber] = new Vector3(x, -i * height, z) + start;
                normals[index + pointsNumber] = -normals[index];

                uvs[index] = new Vector2((float)j / (pointsWidth - 1), (float)i / (pointsHeight - 1));
                uvs[index + pointsNumber] = new Vector2(1 - (float)j / (pointsWidth - 1), 1 - (float)i / (pointsHeight - 1));
            }
            r += (width * 1 - r) / 10;
        }


        for (int i = 0; i < pointsHeight - 1; i++)
        {
            for (int j = 0; j < pointsWidth - 1; j++)
            {
                // square is the grid index of the cell's top-left vertex, while triOffset counts
                // cells at pointsWidth - 1 per row, six indices each; with pointsWidth 15, cell i
                // = 1, j = 2 gives square 17 and triOffset 96.
                int square = j + i * pointsWidth;
                int triOffset = (j + i * (pointsWidth - 1)) * 6;


                //first side
                triangles[triOffset] = square;
                triangles[triOffset + 1] = square + 1;
                triangles[triOffset + 2] = square + 1 + pointsWidth;

                triangles[triOffset + 3] = square;
                triangles[triOffset + 4] = square + 1 + pointsWidth;
                triangles[triOffset + 5] = square + pointsWidth;

                //second side
                triangles[triOffset + trianglesPerSide] = pointsNumber + square;
                // The same corners as the first side, but with the second and third swapped, which
                // reverses the winding so these triangles face the opposite way.
                triangles[triOffset + 1 + trianglesPerSide] = pointsNumber + square + 1 + pointsWidth;
                triangles[triOffset + 2 + trianglesPerSide] = pointsNumber + square + 1;

                triangles[triOffset + 3 + trianglesPerSide] = pointsNumber + square;
                triangles[triOffset + 4 + trianglesPerSide] = pointsNumber + square + pointsWidth;
                triangles[triOffset + 5 + trianglesPerSide] = pointsNumber + square + 1 + pointsWidth;
            }
        }

        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.triangles = triangles;
        mesh.uv = uvs;
    }

    void Test2()
    {
        MeshFilter mf = GetComponent<MeshFilter>();
        mesh = new Mesh();
        mf.mesh = mesh;

        // Both counts must be at least 2, because the steps below divide by pointsWidth - 1 and
        // pointsHeight - 1.
        int pointsWidth = pointsInCircle;
        int pointsHeight = pointsAlongLength;
        int pointsNumber = pointsWidth * pointsHeight;
        int squares = (pointsWidth - 1) * (pointsHeight - 1);
        vertices = new Vector3[pointsNumber * 2];
        Vector3[] normals = new Vector3[pointsNumber * 2];
        Vector2[] uvs = new Vector2[pointsNumber * 2];
        int trianglesPerSide = 6 * squares;
        int[] triangles = new int[trianglesPerSide * 2];
        for (int j = 0; j < pointsWidth; j++)
        {
            for (int i = 0; i < pointsHeight; i++)
            {
                // Rings are pointsHeight - 1 steps apart, so the last one lies at outerRadius and
                // y = -length.
                float thisOuterRadius = innerRadius + (outerRadius - innerRadius) * i / (pointsHeight - 1);
                int index = j + i * pointsWidth;

                // Dividing by pointsWidth - 1 puts the last column at a full turn, on top of the
                // first; that seam column gets its own UV u = 1, so the texture does not wrap back
                // to 0 across one cell. With 15 points the step is 2π/14.
                float angle = j * Mathf.PI * 2 / (pointsWidth - 1);
                float x = Mathf.Cos(angle) * thisOuterRadius;
                float z = Mathf.Sin(angle) * thisOuterRadius;
                float y = -i * length / (pointsHeight - 1);

                vertices[index] = new Vector3(x, y, z);
                // This vector is perpendicular to the slant line (cos·(outer-inner), -length,
                // sin·(outer-inner)); their dot product is (outer-inner)·length·(cos² + sin² - 1)
                // = 0, so the normal stays correct for any radii and length.
                normals[index] = new Vector3(Mathf.Cos(angle) * length, outerRadius - innerRadius, Mathf.Sin(angle) * length).normalized;

                vertices[index + pointsNumber] = new Vector3(x, y, z);
                normals[index + pointsNumber] = -normals[index];

                uvs[index] = new Vector2((float)j / (pointsWidth - 1), (float)i / (pointsHeight - 1));
                // The back copy mirrors UVs in both axes so the texture reads the same way when
                // that face is seen.
                uvs[index + pointsNumber] = new Vector2(1 - (float)j / (pointsWidth - 1), 1 - (float)i / (pointsHeight - 1));
            }
        }


        for (int i = 0; i < pointsHeight - 1; i++)
        {
            for (int j = 0; j < pointsWidth - 1; j++)
            {
                int square = j + i * pointsWidth;
                int triOffset = (j + i * (pointsWidth - 1)) * 6;

                //first side
                triangles[triOffset] = square;
                triangles[triOffset + 1] = square + 1;
                triangles[triOffset + 2] = square + 1 + pointsWidth;

                triangles[triOffset + 3] = square;
                triangles[triOffset + 4] = square + 1 + pointsWidth;
                triangles[triOffset + 5] = square + pointsWidth;

                //second side
                triangles[triOffset + trianglesPerSide] = pointsNumber + square;
                triangles[triOffset + 1 + trianglesPerSide] = pointsNumber + square + 1 + pointsWidth;
                triangles[triOffset + 2 + trianglesPerSide] = pointsNumber + square + 1;

                triangles[triOffset + 3 + trianglesPerSide] = pointsNumber + square;
                triangles[triOffset + 4 + trianglesPerSide] = pointsNumber + square + pointsWidth;
                triangles[triOffset + 5 + trianglesPerSide] = pointsNumber + square + 1 + pointsWidth;
            }
        }

        // Vertices are set before triangles because Unity rejects triangle indices beyond the
        // mesh's current vertex count, and a new mesh starts with none.
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.triangles = triangles;
        mesh.uv = uvs;
    }
}
