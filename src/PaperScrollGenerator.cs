/*
 * Builds a two-sided strip curled into a spiral, with pointsWidth columns and 5 rows; columns step
 * π/5 around the axis and their radius eases from startR toward endR. OnValidate rebuilds on any
 * inspector change. Besides the curled positions, the build stores a copy in startVertices and a
 * flat layout of the same grid along x in targetVertices.
 */
using UnityEngine;

public class PaperScrollGenerator : MonoBehaviour {

    public bool remake;


    public int pointsWidth = 10;

    public float startR;
    public float endR;
    public float unroll = 0;

    Vector3[] vertices;
    Vector3[] targetVertices;
    Vector3[] startVertices;
    Mesh mesh;

    // Use this for initialization
    void Start()
    {
        mesh = GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;
    }

    void OnValidate()
    {
        Test2();
    }

    void Test2()
    {
        MeshFilter mf = GetComponent<MeshFilter>();
        mesh = new Mesh();
        mf.mesh = mesh;
        float width = 1;
        float height = 1;
        int pointsHeight = 5;
        int pointsNumber = pointsWidth * pointsHeight;
        int squares = (pointsWidth - 1) * (pointsHeight - 1);
        // Shifts the rows so they run from y = 2 down to y = -2.
        Vector3 start = new Vector3(0, (pointsHeight - 1) * height / 2);
        vertices = new Vector3[pointsNumber * 2];
        startVertices = new Vector3[pointsNumber * 2];
        targetVertices = new Vector3[pointsNumber * 2];
        Vector3[] normals = new Vector3[pointsNumber * 2];
        Vector2[] uvs = new Vector2[pointsNumber * 2];
        int trianglesPerSide = 6 * squares;
        int[] triangles = new int[trianglesPerSide * 2];
        float r = startR;
        for (int j = 0; j < pointsWidth; j++)
        {
            for (int i = 0; i < pointsHeight; i++)
            {
                int index = j + i * pointsWidth;

                // Each column turns π/5, or 36 degrees, so 10 columns span 324 degrees; more than
                // 11 columns pass a full turn and wrap around.
                float angle = j * Mathf.PI / 5;
                float x = Mathf.Cos(angle) * r;
                float z = Mathf.Sin(angle) * r;

                vertices[index] = new Vector3(x, -i * height, z) + start;
                normals[index] = new Vector3(x + 1, 0, z + 1).normalized;

                vertices[index + pointsNumber] = new Vector3(x, -i * height, z) + start;
                normals[index + pointsNumber] = -normals[index];

                uvs[index] = new Vector2((float)j / (pointsWidth - 1), (float)i / (pointsHeight - 1));
                uvs[index + pointsNumber] = new Vector2(1 - (float)j / (pointsWidth - 1), 1 - (float)i / (pointsHeight - 1));

                // The flat layout puts column j at x = j·r using that column's radius, so its
                // spacing follows the spiral's changing radius.
                targetVertices[index] = new Vector3(j*r, -i * height, 0) + start;
                targetVertices[index + pointsNumber] = new Vector3(j * r, -i * height, 0) + start;

                startVertices[index] = vertices[index];
                startVertices[index + pointsNumber] = vertices[index + pointsNumber];
            }
            // Each column closes a tenth of the gap to endR; for example, startR 1 and endR 0 give
            // radii 1, 0.9, 0.81 and so on.
            r += (width * endR - r) / 10;
        }


        for (int i = 0; i < pointsHeight - 1; i++)
        {
            for (int j = 0; j < pointsWidth - 1; j++)
            {
                // Same cell indexing as the grid builders: top-left vertex index, with six
                // triangle indices per cell.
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
                // The second side swaps two corners to reverse the winding, so its faces point the
                // other way.
                triangles[triOffset + 1 + trianglesPerSide] = pointsNumber + square + 1 + pointsWidth;
                triangles[triOffset + 2 + trianglesPerSide] = pointsNumber + square + 1;

                triangles[triOffset + 3 + trianglesPerSide] = pointsNumber + square;
                triangles[triOffset + 4 + trianglesPerSide] = pointsNumber + square + pointsWidth;
                triangles[triOffset + 5 + trianglesPerSide] = pointsNumber + square + 1 + pointsWidth;
            }
        }

        // Vertices go in before triangles, because Unity checks triangle indices against the
        // current vertex count.
        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.triangles = triangles;
        mesh.uv = uvs;
    }

    // Update is called once per frame
    void Update () {
	
	}
}
