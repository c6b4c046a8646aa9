/*
 * Once the player comes closer than distance, replaces this object with a copy of toSpawn at the
 * same pose, scaled by a random factor from 1 to 1.5 and tilted slightly, then destroys itself so
 * the swap happens once.
 */
using UnityEngine;

public class ProximitySpawner : MonoBehaviour
{
    public GameObject toSpawn;

    public float distance;

    public GameObject player;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Vector3.Distance(transform.position, player.transform.position) < distance)
        {
            GameObject g = Instantiate(toSpawn, transform.position, transform.rotation);
            g.transform.localScale *= Random.Range(1, 1.5f);
            // With int arguments Random.Range picks whole degrees from -10 to 9 on each axis.
            g.transform.rotation *= Quaternion.Euler(Random.Range(-10, 10), Random.Range(-10, 10), Random.Range(-10, 10));
            Destroy(this.gameObject);
        }
    }
}
