using UnityEngine;
using Xunit;

public class MeshTests : SceneTest
{
    [Fact]
    public void FakeMeshEditorLiftsVerticesBelowZeroOnlyWhenRunIsTicked()
    {
        GameObject g = WithMesh("ground", new Vector3(1, -2, 3), new Vector3(4, 5, 6));
        FakeMeshEditor editor = g.AddComponent<FakeMeshEditor>();
        g.SendMessage("OnValidate");
        Assert.Equal(-2, g.GetComponent<MeshFilter>().mesh.vertices[0].y);

        editor.run = true;
        g.SendMessage("OnValidate");
        Assert.Equal(new[] { new Vector3(1, 0, 3), new Vector3(4, 5, 6) }, g.GetComponent<MeshFilter>().mesh.vertices);
    }

    [Fact]
    public void GridBuildsOnRemakeAndCirclesEachVertexAroundItsRestPoint()
    {
        GameObject g = WithMesh("grid");
        g.AddComponent<GridMeshGenerator>().remake = true;
        g.SendMessage("OnValidate");
        Mesh mesh = g.GetComponent<MeshFilter>().mesh;
        Assert.Equal(96, mesh.triangles.Length);
        Vector3[] rest = mesh.vertices;
        Assert.Equal(25, rest.Length);
        Assert.Equal(new Vector3(-2, 2, 0), rest[0]);
        Assert.Equal(new Vector3(2, -2, 0), rest[24]);

        for (int frame = 0; frame < 3; frame++)
        {
            PlayerLoop.Frame(0.25f);
            Vector3[] v = g.GetComponent<MeshFilter>().mesh.vertices;
            for (int i = 0; i < 25; i++)
            {
                Assert.Equal(0.025f, Vector3.Distance(v[i], rest[i]), 4);
                Assert.Equal(rest[i].y, v[i].y);
            }
        }
    }

    [Fact]
    public void ClothMovesItsFirstFourVerticesEveryFrame()
    {
        Vector3[] start = new Vector3[6];
        GameObject g = WithMesh("cloth", start);
        g.AddComponent<TestCloth>();
        PlayerLoop.Frame(0.25f);
        Vector3[] first = g.GetComponent<MeshFilter>().mesh.vertices;
        PlayerLoop.Frame(0.25f);
        Vector3[] second = g.GetComponent<MeshFilter>().mesh.vertices;
        for (int i = 0; i < 4; i++)
        {
            Assert.Equal(new Vector3(-Mathf.Cos(0.75f + i) / 100, 0, Mathf.Sin(0.75f + i) / 100), first[i]);
            Assert.NotEqual(first[i], second[i]);
        }
        Assert.Equal(start[4], second[4]);
        Assert.Equal(start[5], second[5]);
    }
}
