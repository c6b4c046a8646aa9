/*
 * Makes a light flicker randomly, and PlayLightning plays one controlled flash. In normal mode,
 * whenever more than minTime seconds have passed, the light turns on with probability 1 -
 * threshhold. PlayLightning is a coroutine that must be started with StartCoroutine; it suspends
 * the flicker, holds the light on for interval seconds, then leaves it off and resumes flickering.
 */
using UnityEngine;
using System.Collections;

public class lightningScript : MonoBehaviour {

    public float lastTime;
    public float minTime = 0.5f;
    public float threshhold = 0.5f;
    public Light myLight;
    private bool normalLightning = true;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (normalLightning) {
            if (Time.time - lastTime > minTime) {
                // With threshhold 0.5, about half of the checks switch the light on.
                if (Random.value > threshhold)
                {
                    myLight.enabled = true;
                }
                else
                {
                    myLight.enabled = false;
                }
                lastTime = Time.time;
            }
        }
        
    }

    public IEnumerator PlayLightning(float interval) {
        // Clearing this stops Update from toggling the light during the flash.
        normalLightning = false;
        myLight.enabled = false;
        // Switching off for 0.01 s first makes the flash visible even when the light was already
        // on.
        yield return new WaitForSeconds(0.01f);
        myLight.enabled = true;
        yield return new WaitForSeconds(interval);
        myLight.enabled = false;
        normalLightning = true;
    }
   
}
