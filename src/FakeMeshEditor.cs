/*
 * While run is ticked, each inspector change in the editor raises every vertex of the attached
 * mesh that lies below y = 0 up to y = 0.
 */
using UnityEngine;

public class FakeMeshEditor : MonoBehaviour
{
    public bool run;

    void OnValidate()
    {
        if(run)
            Test();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
    }

    void Test()
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        // Mesh.vertices returns an array, so edits count only once the array is written back by
        // the last line.
        Vector3[] v = mesh.vertices;
        for (int i = 0; i < v.Length; i++)
        {
            if (v[i].y < 0)
                v[i].y = 0;
        }
        mesh.vertices = v;
    }
}
