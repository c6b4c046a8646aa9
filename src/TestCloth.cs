/*
 * Each frame, pushes the first four vertices of the attached mesh a little along a circle, so
 * those corners sway.
 */
using UnityEngine;

public class TestCloth : MonoBehaviour {
    Mesh mesh;
    Vector3[] vertices;

    // Use this for initialization
    void Start () {
        mesh = GetComponent<MeshFilter>().mesh;
        vertices = mesh.vertices;
    }
	
	// Update is called once per frame
	void Update () {
        // Offsets are added to the current positions rather than to stored ones, so they build up
        // frame by frame; i shifts each vertex's phase.
        for (int i = 0; i < vertices.Length && i<4; i++)
        {
            vertices[i] += Vector3.left * Mathf.Cos(Time.time*3 + i)/100;
            vertices[i] += Vector3.forward * Mathf.Sin(Time.time*3 + i)/100;
        }
        mesh.vertices = vertices;
        mesh.RecalculateBounds();
    }
}
