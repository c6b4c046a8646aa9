using UnityEngine;

public class enviroMovement : MonoBehaviour {

    public float maxSpeed;
    public float maxDistance;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        // Moves along local +x at a random speed from 0 to maxSpeed, picked anew each frame.
        transform.Translate(new Vector3(Random.value*maxSpeed, 0, 0) * Time.deltaTime);
        // The check uses world x, even though the movement is local.
        if (transform.position.x >= maxDistance){
            Destroy(transform.gameObject);
        }
    }
}
