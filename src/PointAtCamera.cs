using UnityEngine;

public class PointAtCamera : MonoBehaviour {
    Camera main;

	// Use this for initialization
	void Start () {
	    // Camera.main is read once, so a main camera assigned later is not followed.
	    main = Camera.main;	
	}
	
	// Update is called once per frame
	void Update () {
	    // Turns the object's forward axis to face the camera every frame.
	    transform.rotation = Quaternion.LookRotation(main.transform.position - transform.position);
	}
}
