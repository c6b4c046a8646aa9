/*
 * Checks the mesh scripts: ConeGenerator, FakeMeshEditor and GridMeshGenerator build or edit on
 * OnValidate when remake or run is ticked, while scroll, grid motion and cloth are checked after
 * frames. Each test reads the mesh back through its copying getters and compares counts,
 * positions, normals and UVs.
 */
using System;
using UnityEngine;
using Xunit;

public class MeshTests : SceneTest
{
    /// <summary>
    /// Distance from the y axis in the x–z plane.
    /// </summary>
    static float Radius(Vector3 v) => (float)Math.Sqrt(v.x * v.x + v.z * v.z);

    [Fact]
    public void ConeBuildsFromInnerToOuterRadiusOnlyWhenRemakeIsTicked()
    {
        GameObject g = WithMesh("cone");
        ConeGenerator cone = g.AddComponent<ConeGenerator>();
        cone.innerRadius = 0.5f;
        cone.outerRadius = 1;
        cone.length = 2;
        g.SendMessage("OnValidate");
        // Without remake, OnValidate leaves the mesh empty.
        Assert.Empty(g.GetComponent<MeshFilter>().mesh.vertices);

        cone.remake = true;
        g.SendMessage("OnValidate");
        // remake is cleared after the build, so a later OnValidate won't rebuild unless it is
        // ticked again.
        Assert.False(cone.remake);
        Mesh mesh = g.GetComponent<MeshFilter>().mesh;
        Vector3[] v = mesh.vertices;
        Vector3[] n = mesh.normals;
        Vector2[] uv = mesh.uv;
        // 15 points around times 5 rings is 75, and the second 75 repeat the first's positions; 14
        // gaps around by 4 bands, 6 indices per quad, twice.
        Assert.Equal(2 * 15 * 5, v.Length);
        Assert.Equal(2 * 6 * 14 * 4, mesh.triangles.Length);
        Assert.Equal(v.Length, uv.Length);
        for (int j = 0; j < 15; j++)
        {
            // The outer side's normals point away from the axis and tilt up as the cone widens.
            Vector3 outward = new Vector3(v[j].x / Radius(v[j]), 0.25f, v[j].z / Radius(v[j])).normalized;
            Assert.Equal(0, Vector3.Distance(outward, n[j]), 4);
            // Ring 2 of 5 holds uv y 0.5; ring 0 has radius 0.5 at y 0, ring 4 radius 1 at y -2.
            Assert.Equal(j / 14f, uv[j + 2 * 15].x, 4);
            Assert.Equal(0.5f, uv[j + 2 * 15].y, 4);
            Assert.Equal(0.5f, Radius(v[j]), 4);
            Assert.Equal(0, v[j].y);
            Assert.Equal(1, Radius(v[j + 4 * 15]), 4);
            Assert.Equal(-2, v[j + 4 * 15].y, 4);
            Assert.Equal(v[j + 4 * 15], v[j + 4 * 15 + 75]);
        }
    }

    [Fact]
    public void FakeMeshEditorLiftsVerticesBelowZeroOnlyWhenRunIsTicked()
    {
        GameObject g = WithMesh("ground", new Vector3(1, -2, 3), new Vector3(4, 5, 6));
        FakeMeshEditor editor = g.AddComponent<FakeMeshEditor>();
        g.SendMessage("OnValidate");
        Assert.Equal(-2, g.GetComponent<MeshFilter>().mesh.vertices[0].y);

        editor.run = true;
        g.SendMessage("OnValidate");
        // Only the y below zero is raised to 0; the other values stay.
        Assert.Equal(new[] { new Vector3(1, 0, 3), new Vector3(4, 5, 6) }, g.GetComponent<MeshFilter>().mesh.vertices);
    }

    [Fact]
    public void GridBuildsOnRemakeAndCirclesEachVertexAroundItsRestPoint()
    {
        GameObject g = WithMesh("grid");
        g.AddComponent<GridMeshGenerator>().remake = true;
        g.SendMessage("OnValidate");
        Mesh mesh = g.GetComponent<MeshFilter>().mesh;
        // A 5 × 5 grid from (-2, 2) to (2, -2): 16 squares, 2 triangles each, 3 indices each,
        // gives 96.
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
                // Every vertex stays 0.025 from its rest point with y exactly unchanged, so it
                // moves in x and z only.
                Assert.Equal(0.025f, Vector3.Distance(v[i], rest[i]), 4);
                Assert.Equal(rest[i].y, v[i].y);
            }
        }
    }

    [Fact]
    public void PaperScrollCurlsIntoASpiralWithUvsSpreadOverTheStrip()
    {
        GameObject g = WithMesh("scroll");
        PaperScrollGenerator scroll = g.AddComponent<PaperScrollGenerator>();
        scroll.pointsWidth = 4;
        scroll.startR = 2;
        scroll.endR = 1;
        g.SendMessage("OnValidate");
        PlayerLoop.Frame(0.25f);
        Mesh mesh = g.GetComponent<MeshFilter>().mesh;
        Vector3[] v = mesh.vertices;
        Vector2[] uv = mesh.uv;
        Assert.Equal(40, v.Length);
        Assert.Equal(2 * 6 * 3 * 4, mesh.triangles.Length);
        // The radius closes on endR by 0.9 per point: 1 + 0.9 × (2 - 1) = 1.9, then 1.81, then
        // 1.729; each point turns a further π/5.
        float[] radii = { 2, 1.9f, 1.81f, 1.729f };
        for (int j = 0; j < 4; j++)
        {
            Assert.Equal(radii[j], Radius(v[j]), 4);
            Assert.Equal(Math.Atan2(v[j].z, v[j].x), j * Math.PI / 5, 4);
            Assert.Equal(2, v[j].y);
            Assert.Equal(-2, v[j + 16].y);
            Assert.Equal(j / 3f, uv[j].x, 4);
            // From index 20 the uv x runs backwards.
            Assert.Equal(1 - j / 3f, uv[j + 20].x, 4);
        }
        Assert.Equal(0.5f, uv[8].y);
        Assert.Equal(1, uv[16].y);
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
            // Compared exactly, so the script's float arithmetic must reproduce this expression.
            Assert.Equal(new Vector3(-Mathf.Cos(0.75f + i) / 100, 0, Mathf.Sin(0.75f + i) / 100), first[i]);
            Assert.NotEqual(first[i], second[i]);
        }
        // start still holds zeros, since the mesh copied it; vertices 4 and 5 never move.
        Assert.Equal(start[4], second[4]);
        Assert.Equal(start[5], second[5]);
    }
}
