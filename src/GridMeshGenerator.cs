/*
 * Builds a flat 5 by 5 vertex grid mesh at Start, and again on inspector changes while remake is
 * ticked, then moves each vertex every frame in a small circle around its stored rest position.
 * Because startVertices holds those rest positions, Update recomputes each offset from scratch and
 * the motion does not drift. Test1 builds a different mesh, a strip of ten separate quads.
 */
using UnityEngine;

public class GridMeshGenerator : MonoBehaviour
{
    public bool remake;
    Vector3[] vertices;
    Vector3[] startVertices;
    Mesh mesh;

    // Use this for initialization
    void Start()
    {
        Test2();
    }

    void OnValidate()
    {
        if (remake)
        {
            Test2();
        }
    }

    void Test2()
    {
        MeshFilter mf = GetComponent<MeshFilter>();
        mesh = new Mesh();
        mf.mesh = mesh;
        float width = 1;
        float height = 1;
        int pointsWidth = 5;
        int pointsHeight = 5;
        int pointsNumber = pointsWidth * pointsHeight;
        int squares = (pointsWidth - 1) * (pointsHeight - 1);
        // Centres the grid on the origin: with unit spacing, x runs from -2 to 2 and y from 2 down
        // to -2.
        Vector3 start = new Vector3(-(pointsWidth - 1) * width / 2, (pointsHeight - 1) * height / 2);
        vertices = new Vector3[pointsNumber];
        startVertices = new Vector3[pointsNumber];
        Vector3[] normals = new Vector3[pointsNumber];
        int[] triangles = new int[6 * squares];

        for (int i = 0; i < pointsHeight; i++)
        {
            for (int j = 0; j < pointsWidth; j++)
            {
                int index = j + i * pointsWidth;
                vertices[index] = new Vector3(j * width, -i * height)+start;
                startVertices[index] = vertices[index];

                normals[index] = -Vector3.forward;
            }
        }


        for (int i = 0; i < pointsHeight - 1; i++)
        {
            for (int j = 0; j < pointsWidth - 1; j++)
            {
                // For 5 columns, cell i = 1, j = 2 has top-left vertex 7 and triOffset 36, giving
                // triangles 7, 8, 13 and 7, 13, 12.
                int square = j + i * pointsWidth;
                int triOffset = (j + i * (pointsWidth - 1)) * 6;
                triangles[triOffset] = square;
                triangles[triOffset + 1] = square + 1;
                triangles[triOffset + 2] = square + 1 + pointsWidth;

                triangles[triOffset + 3] = square;
                triangles[triOffset + 4] = square + 1 + pointsWidth;
                triangles[triOffset + 5] = square + pointsWidth;
            }
        }

        mesh.vertices = vertices;
        mesh.normals = normals;
        mesh.triangles = triangles;
    }

    void Test1()
    {
        MeshFilter mf = GetComponent<MeshFilter>();
        mesh = new Mesh();
        mf.mesh = mesh;
        float width = 1;
        float height = 1;
        int pieces = 10;
        // Every quad has its own four vertices, so neighbouring quads share positions but not
        // vertices.
        vertices = new Vector3[4 * pieces];
        Vector3[] normals = new Vector3[vertices.Length];
        int[] triangles = new int[6 * pieces];
        Vector2[] uvs = new Vector2[4 * pieces];

        for (int i = 0; i < pieces; i++)
        {
            int index = i * 4;
            int triOffset = i * 6;
            float xStart = width * i;
            vertices[index] = new Vector3(xStart + 0, 0, 0);
            vertices[index + 1] = new Vector3(xStart + width, 0, 0);
            vertices[index + 2] = new Vector3(xStart + 0, height, 0);
            vertices[index + 3] = new Vector3(xStart + width, height, 0);
            mesh.vertices = vertices;
            triangles[triOffset] = index;
            triangles[triOffset + 1] = index + 2;
            triangles[triOffset + 2] = index + 1;
            //second triangle
            triangles[triOffset + 3] = index + 2;
            triangles[triOffset + 4] = index + 3;
            triangles[triOffset + 5] = index + 1;
            mesh.triangles = triangles;
            normals[0 + index] = -Vector3.forward;
            normals[1 + index] = -Vector3.forward;
            normals[2 + index] = -Vector3.forward;
            normals[3 + index] = -Vector3.forward;
            mesh.normals = normals;
        }
    }

    // Update is called once per frame
    void Update()
    {

        // Needs Test2 to have run first, since it fills vertices and startVertices. Each vertex
        // circles in x and z with radius 1/40 = 0.025, one turn every 2π seconds, and the phase
        // offset i keeps neighbours out of step.
        for (int i = 0; i < vertices.Length; i++)
        {
            vertices[i] = startVertices[i] + new Vector3(Mathf.Cos(Time.time*1+i)/40, 0, Mathf.Sin(Time.time * 1+i)/40);
        }

        mesh.vertices = vertices;
        // Bounds are recalculated so culling uses the moved positions.
        mesh.RecalculateBounds();
    }
}
