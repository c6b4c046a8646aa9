/*
 * Drives the spawner and movement scripts through PlayerLoop in quarter-second frames, then checks
 * the shared scene. Each test sets the public fields a script reads, runs frames, and asserts on
 * clone counts, positions, scales, rotations or velocities. Clones are found by the prefab name
 * plus "(Clone)".
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class SpawnerTests : SceneTest
{
    [Fact]
    public void FogSpawnsEverySecondsTenUnitsAheadWithJitter()
    {
        FogSpawner spawner = new GameObject("fogSpawner").AddComponent<FogSpawner>();
        spawner.fog = GameObject.Prefab("fog");
        spawner.every = 0.5f;
        spawner.transform.position = new Vector3(1, 2, 3);
        spawner.transform.rotation = Quaternion.Euler(0, 90, 0);
        // With every at 0.5 and 0.25-second frames, fog appears on the first frame and then every
        // second frame, giving 1, 1, 2, 2, 3.
        int[] expected = { 1, 1, 2, 2, 3 };
        foreach (int count in expected)
        {
            PlayerLoop.Frame(0.25f);
            Assert.Equal(count, Count("fog(Clone)"));
        }
        foreach (GameObject fog in PlayerLoop.Scene.FindAll(g => g.name == "fog(Clone)"))
        {
            Vector3 p = fog.transform.position;
            // Turned 90 degrees about y, the spawner faces +x, so ten units ahead of (1, 2, 3) is
            // (11, 2, 3), and each range allows 3 units of jitter.
            Assert.InRange(p.x, 8, 14);
            Assert.InRange(p.y, -1, 5);
            Assert.InRange(p.z, 0, 6);
        }
    }

    [Fact]
    public void ProximitySpawnsOneScaledTiltedCopyWhenThePlayerComesNear()
    {
        GameObject rock = GameObject.Prefab("rock");
        rock.transform.localScale = new Vector3(2, 2, 2);
        ProximitySpawner spawner = new GameObject("spawner").AddComponent<ProximitySpawner>();
        spawner.toSpawn = rock;
        spawner.distance = 3;
        spawner.player = new GameObject("player");
        spawner.transform.position = new Vector3(10, 0, 0);
        // The distance from (10, 0, 0) is 3.1, just outside 3, so nothing spawns and the spawner
        // stays.
        spawner.player.transform.position = new Vector3(6.9f, 0, 0);
        PlayerLoop.Frame(0.25f);
        Assert.Equal(0, Count("rock(Clone)"));
        Assert.Equal(1, Count("spawner"));

        // The gap is now 2.9, inside the range, so after these frames exactly one copy exists and
        // the spawner object is gone.
        spawner.player.transform.position = new Vector3(7.1f, 0, 0);
        PlayerLoop.Frame(0.25f);
        PlayerLoop.Frame(0.25f);
        GameObject copy = Assert.Single(PlayerLoop.Scene.FindAll(g => g.name == "rock(Clone)"));
        Assert.Equal(0, Count("spawner"));
        Assert.Equal(new Vector3(10, 0, 0), copy.transform.position);
        // The copy grows from the prefab's scale of 2 to at most 3, equally on x and z, and a
        // forward z of at least 0.95 keeps its tilt within about 18 degrees.
        Vector3 s = copy.transform.localScale;
        Assert.InRange(s.x, 2, 3);
        Assert.Equal(s.x, s.z);
        Vector3 forward = copy.transform.rotation * Vector3.forward;
        Assert.InRange(forward.z, 0.95f, 1);
    }

    [Fact]
    public void SpawnerSpawnsEveryWaitPlusOneFramesWithinRangesEvenWhenWaitIsNotWhole()
    {
        Spawner whole = new GameObject("whole").AddComponent<Spawner>();
        whole.enviroItem = GameObject.Prefab("item");
        whole.waitEnviroItem = 3;
        whole.startingPositionX = -5;
        whole.minHeight = 1;
        whole.maxHeight = 2;
        whole.lowerWidth = -3;
        whole.upperWidth = 3;
        Spawner half = new GameObject("half").AddComponent<Spawner>();
        half.enviroItem = GameObject.Prefab("half item");
        half.waitEnviroItem = 2.5f;
        List<int> spawnFrames = new List<int>();
        // With waitEnviroItem at 3, spawns are four frames apart (1, 5, 9, 13), one more than the
        // wait.
        for (int frame = 1; frame <= 13; frame++)
        {
            int before = Count("item(Clone)");
            PlayerLoop.Frame(0.25f);
            if (Count("item(Clone)") > before)
                spawnFrames.Add(frame);
        }
        Assert.Equal(new[] { 1, 5, 9, 13 }, spawnFrames);
        // Count matches whole names, so these clones are not counted above, and a wait of 2.5 also
        // gives four spawns in thirteen frames.
        Assert.Equal(4, Count("half item(Clone)"));
        foreach (GameObject item in PlayerLoop.Scene.FindAll(g => g.name == "item(Clone)"))
        {
            Assert.Equal(-5, item.transform.position.x);
            Assert.InRange(item.transform.position.y, 1, 2);
            Assert.InRange(item.transform.position.z, -3, 3);
        }
    }

    [Fact]
    public void EnviroMovementMovesAlongXUntilMaxDistance()
    {
        enviroMovement item = new GameObject("item").AddComponent<enviroMovement>();
        item.maxSpeed = 2;
        item.maxDistance = 1;
        float x = 0;
        // The loop ends when the item is removed after covering maxDistance, and each frame moves
        // it along x by at most maxSpeed times 0.25, or 0.5.
        while (Count("item") == 1)
        {
            Assert.True(x < 1);
            PlayerLoop.Frame(0.25f);
            Vector3 p = item.transform.position;
            Assert.InRange(p.x - x, 0, 0.5f);
            Assert.Equal(0, p.y);
            x = p.x;
        }
        Assert.True(x >= 1);
    }

    [Fact]
    public void RandomMovementDriftsAndDiesAfterLifeOrOnATrigger()
    {
        List<Rigidbody> bodies = new List<Rigidbody>();
        for (int i = 0; i < 40; i++)
        {
            GameObject drifter = new GameObject("drifter");
            bodies.Add(drifter.AddComponent<Rigidbody>());
            drifter.AddComponent<randomMovement>().life = 1;
        }
        GameObject hit = new GameObject("hit");
        hit.AddComponent<Rigidbody>();
        hit.AddComponent<randomMovement>().life = 10;
        // RunTo stops at time 1.0 after four frames, so the drifters, whose life is 1, are still
        // there to be counted.
        RunTo(1);
        foreach (Rigidbody rb in bodies)
        {
            Assert.InRange(rb.velocity.x, -1, 1);
            Assert.InRange(rb.velocity.y, -1, 1);
            Assert.InRange(rb.velocity.z, -1, 1);
        }
        // Drift goes either way on each axis, not only towards -1. With 40 drifters, all of them
        // landing at or below 0 on some axis happens about once in 4e11 runs.
        Assert.Contains(bodies, rb => rb.velocity.x > 0);
        Assert.Contains(bodies, rb => rb.velocity.y > 0);
        Assert.Contains(bodies, rb => rb.velocity.z > 0);
        Assert.Equal(40, Count("drifter"));
        // The trigger must remove the hit object despite its life of 10, and by the next frame, at
        // time 1.25, the drifters' life has also passed.
        hit.SendMessage("OnTriggerEnter", new GameObject("wall").AddComponent<Collider>());
        PlayerLoop.Frame(0.25f);
        Assert.Equal(0, Count("drifter"));
        Assert.Equal(0, Count("hit"));
    }
}
