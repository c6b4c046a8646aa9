using UnityEngine;

public class Spawner : MonoBehaviour
{

    public GameObject enviroItem;
    public float waitEnviroItem = 500;
    private float enviroTime = 0;
    public float maxHeight;
    public float minHeight;
    public float upperWidth;
    public float lowerWidth;
    public float startingPositionX;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        spawnEnviroItem();
    }
    /// <summary>
    /// Counts frames, not seconds. It spawns on the first frame and then once every waitEnviroItem
    /// + 1 frames.
    /// </summary>
    void spawnEnviroItem()
    {
        // Spawns once the countdown reaches 0 or passes it, so a wait that isn't whole works too.
        if (enviroTime <= 0)
        {
            enviroTime = waitEnviroItem;
            // y is taken from [minHeight, maxHeight] and z from [lowerWidth, upperWidth].
            Instantiate(enviroItem, new Vector3(startingPositionX, Random.value * (maxHeight - minHeight) + minHeight, Random.value * (upperWidth - lowerWidth) + lowerWidth), Quaternion.identity);

        }
        else
        {
            enviroTime -= 1;
        }
    }
}
