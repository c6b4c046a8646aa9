// The start. Unity would load a scene holding these scripts; no engine scene is written here, so
// this builds that scene in code on the stand-in engine (stubs/), with every script of src/ on its
// object and its inspector values set, then plays it as the player does and prints what happens.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Main builds the scene, runs 600 frames of 1/60 s through PlayerLoop.Frame and prints the state
/// once a second, then fades the curtain into the Island scene.
/// </summary>
public static class Program
{
    public static void Main()
    {
        // Camera.main returns the first Camera in the scene, so this object, made first, is the
        // one the sign turns towards.
        new GameObject("camera").AddComponent<Camera>().transform.position = new Vector3(0, 1, -10);

        GameObject compass = new GameObject("compass");
        GameObject bottle = new GameObject("bottle");
        VoiceManager voice = new GameObject("voice").AddComponent<VoiceManager>();
        voice.voiceEvents = new[] { "Voice_Line_0", "Voice_Line_1" };
        // PlayVoice reads the event and the length at the same index, so these two arrays must be
        // equally long.
        voice.voiceLengths = new[] { 1.5f, 4f };
        BeginningManager beginning = new GameObject("beginning").AddComponent<BeginningManager>();
        beginning.compass = compass;
        beginning.bottle = bottle;
        beginning.voiceManager = voice;

        GameObject curtainObject = new GameObject("curtain");
        // The image starts at alpha 1; StartCoroutine runs FadeToTransparent up to its first yield
        // before any frame.
        Image image = curtainObject.AddComponent<Image>();
        image.color = new Color(0, 0, 0, 1);
        Curtain curtain = curtainObject.AddComponent<Curtain>();
        curtain.StartCoroutine(curtain.FadeToTransparent(2));

        lightningScript lightning = new GameObject("lightning").AddComponent<lightningScript>();
        lightning.myLight = lightning.gameObject.AddComponent<Light>();

        new GameObject("sign").AddComponent<PointAtCamera>().transform.position = new Vector3(3, 0, 0);

        // A prefab stays out of PlayerLoop.Scene, so its randomMovement never runs; Instantiate
        // copies each component after the Transform with its field values, so every clone gets a
        // Rigidbody, life 3 and the name rock(Clone).
        GameObject rock = GameObject.Prefab("rock");
        rock.AddComponent<Rigidbody>();
        rock.AddComponent<randomMovement>().life = 3;
        ProximitySpawner proximity = new GameObject("proximity").AddComponent<ProximitySpawner>();
        proximity.toSpawn = rock;
        proximity.distance = 2;
        proximity.player = new GameObject("player");
        proximity.transform.position = new Vector3(5, 0, 0);

        FogSpawner fog = new GameObject("fogSpawner").AddComponent<FogSpawner>();
        fog.fog = GameObject.Prefab("fog");
        fog.every = 2;

        GameObject item = GameObject.Prefab("item");
        enviroMovement movement = item.AddComponent<enviroMovement>();
        movement.maxSpeed = 4;
        movement.maxDistance = 5;
        Spawner spawner = new GameObject("spawner").AddComponent<Spawner>();
        spawner.enviroItem = item;
        spawner.waitEnviroItem = 59;
        spawner.startingPositionX = -5;
        spawner.maxHeight = 3;
        spawner.upperWidth = 2;
        spawner.lowerWidth = -2;

        FishEditor fish = new GameObject("fish").AddComponent<FishEditor>();
        fish.Head = new GameObject("Head").transform;
        fish.BodyMiddle = new GameObject("BodyMiddle").transform;
        fish.BodyTail = new GameObject("BodyTail").transform;
        fish.TailTop = new GameObject("TailTop").transform;
        fish.TailBottom = new GameObject("TailBottom").transform;
        fish.Mouth = new GameObject("Mouth").transform;
        fish.Fin = new GameObject("Fin").transform;
        fish.Eye1 = new GameObject("Eye1").transform;
        fish.Eye2 = new GameObject("Eye2").transform;

        // The editor-driven scripts, with remake or run ticked as in the inspector.
        ConeGenerator cone = WithMesh("cone").AddComponent<ConeGenerator>();
        cone.innerRadius = 0.2f;
        cone.outerRadius = 1;
        cone.length = 3;
        cone.remake = true;
        // Two of the three vertices lie below y = 0; MeshTests shows run lifting such vertices to
        // 0.
        WithMesh("ground", new Vector3(0, -1, 0), new Vector3(1, 2, 0), new Vector3(2, -3, 1)).AddComponent<FakeMeshEditor>().run = true;
        WithMesh("grid").AddComponent<GridMeshGenerator>().remake = true;
        PaperScrollGenerator scroll = WithMesh("scroll").AddComponent<PaperScrollGenerator>();
        scroll.pointsWidth = 20;
        scroll.startR = 1;
        scroll.endR = 0.2f;
        // Six vertices at the origin; cloth is not in the OnValidate list, as TestCloth moves
        // vertices on frames.
        WithMesh("cloth", new Vector3[6]).AddComponent<TestCloth>();
        string[] edited = { "cone", "ground", "grid", "scroll" };
        // This plays the editor's call after an inspector change; the ToList copy keeps the loop
        // valid if a script adds objects meanwhile.
        foreach (GameObject g in PlayerLoop.Scene.Where(g => edited.Contains(g.name)).ToList())
            g.SendMessage("OnValidate");
        foreach (GameObject g in PlayerLoop.Scene.Where(g => g.GetComponent<MeshFilter>() != null))
        {
            Mesh mesh = g.GetComponent<MeshFilter>().mesh;
            // Triangles are index triples, hence the division by 3; Min throws on an empty vertex
            // array, so each mesh here must hold vertices by now.
            Console.WriteLine($"mesh {g.name}: {mesh.vertices.Length} vertices, {mesh.triangles.Length / 3} triangles, lowest y {mesh.vertices.Min(v => v.y):0.##}");
        }

        // Ten seconds at 60 frames a second; the player walks along x past the proximity spawner.
        HashSet<GameObject> copies = new HashSet<GameObject>();
        for (int frame = 1; frame <= 600; frame++)
        {
            // Set before Frame advances the clock, so scripts see the player at the previous
            // frame's time: at frame 1 it is at x = 0.
            proximity.player.transform.position = new Vector3(Time.time, 0, 0);
            // Frame 420 starts with Time.time at 419/60, about 6.98 s; StartCoroutine runs the
            // routine up to its first yield at once.
            if (frame == 420)
                lightning.StartCoroutine(lightning.PlayLightning(0.5f));
            PlayerLoop.Frame(1 / 60f);
            copies.UnionWith(PlayerLoop.Scene.Where(g => g.name.EndsWith("(Clone)")));
            if (frame % 60 == 0)
            {
                int alive = PlayerLoop.Scene.Count(g => g.name.EndsWith("(Clone)"));
                // Euler makes a pure x turn of a degrees as (sin(a/2), 0, 0, cos(a/2)), so
                // 2·atan2(x, w) gives a back: for 30 it is 2·atan2(0.259, 0.966) = 30.
                Quaternion q = fish.Mouth.localRotation;
                Console.WriteLine($"t={Time.time:0.0}s compass {Shown(compass)}, bottle {Shown(bottle)}, curtain alpha {image.color.a:0.##}, "
                    + $"light {(lightning.myLight.enabled ? "on" : "off")}, mouth {2 * Math.Atan2(q.x, q.w) * 180 / Math.PI:0.#} deg, "
                    + $"copies {copies.Count} spawned, {copies.Count - alive} destroyed, proximity spawner {(PlayerLoop.Scene.Contains(proximity.gameObject) ? "waiting" : "gone")}");
            }
        }
        Mesh cloth = PlayerLoop.Scene.First(g => g.name == "cloth").GetComponent<MeshFilter>().mesh;
        Console.WriteLine($"cloth: {cloth.vertices.Count(v => v.x != 0 || v.z != 0)} of {cloth.vertices.Length} vertices moved");

        // FadeToScene raises alpha to 1 and then loads; LoadScene empties PlayerLoop.Scene, and
        // the loop runs frames until a name appears in Loaded.
        curtain.FadeToScene(1, "Island");
        while (SceneManager.Loaded.Count == 0)
            PlayerLoop.Frame(1 / 60f);
        Console.WriteLine($"t={Time.time:0.0}s curtain alpha {image.color.a:0.##}, loaded scene {SceneManager.Loaded[0]}");
    }

    static string Shown(GameObject g) => g.activeSelf ? "shown" : "hidden";

    /// <summary>
    /// With no vertices given the mesh is empty; the setter copies the array, so later changes to
    /// the caller's array don't reach the mesh.
    /// </summary>
    static GameObject WithMesh(string name, params Vector3[] vertices)
    {
        GameObject g = new GameObject(name);
        g.AddComponent<MeshFilter>().mesh = new Mesh { vertices = vertices };
        return g;
    }
}
