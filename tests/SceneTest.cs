using UnityEngine;
using Xunit;

// The tests share the stand-in's one static scene, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerLoop.Reset();
    }

    // Runs quarter-second frames until the game time reaches the given time.
    protected static void RunTo(float time)
    {
        while (Time.time < time)
            PlayerLoop.Frame(0.25f);
    }

    protected static GameObject WithMesh(string name, params Vector3[] vertices)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<MeshFilter>().mesh = new Mesh { vertices = vertices };
        return g;
    }

    protected static int Count(string name) => PlayerLoop.Scene.FindAll(g => g.name == name).Count;
}
