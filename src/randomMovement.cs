/*
 * At Start, gives the rigidbody a random velocity of up to 1 unit per second on each axis; the
 * object is destroyed once life runs out or when it enters any trigger.
 */
using UnityEngine;

public class randomMovement : MonoBehaviour
{
    Rigidbody rb;
    Vector3 speed;

    public float life;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        speed = new Vector3(Random.Range(-1f, 1f), Random.Range(-1f, 1f), Random.Range(-1f, 1f));
        rb.velocity = speed;
    }

    // Update is called once per frame
    void Update()
    {
        life -= Time.deltaTime;
        // A life of 0 or less removes the object on its first Update.
        if (life < 0)
        {
            Destroy(gameObject);
        }
    }

    void OnTriggerEnter(Collider col)
    {
        Destroy(gameObject);
    }
}
