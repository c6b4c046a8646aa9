/*
 * Every `every` seconds, instantiates the fog prefab 10 units in front of this object, offset up
 * to 3 units on each axis and turned up to 1 degree about y.
 */
using UnityEngine;

public class FogSpawner : MonoBehaviour
{

    public GameObject fog;
    public float every = 0.3f;
    /// <summary>
    /// Starts at 0, so the first fog spawns on the first frame.
    /// </summary>
    float timer;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            timer = every;
            Vector3 spawn = transform.position + transform.rotation * Vector3.forward * 10;
            float random = 3;
            spawn += new Vector3(Random.Range(-random, random), Random.Range(-random, random), Random.Range(-random, random));

            Quaternion rot = Quaternion.Euler(0, Random.Range(-1f, 1f), 0);

            Instantiate(fog, spawn, rot);
        }
    }
}
