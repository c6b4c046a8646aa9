/*
 * Arranges a fish built from separate child transforms by scaling and placing them from a few size
 * values once at Start, then swings the mouth every frame. BodyTail is scaled but not moved, so it
 * keeps its position from the scene.
 */
using UnityEngine;

public class FishEditor : MonoBehaviour
{
    public Transform Head;
    public Transform BodyMiddle;
    public Transform BodyTail;
    public Transform TailTop;
    public Transform TailBottom;
    public Transform Mouth;
    public Transform Fin;
    public Transform Eye1;
    public Transform Eye2;

    public float bodyLength = 0.6138018f;
    public float tailLength = 1.25f;
    public float width = 0.44728f;
    public float height = 0.7216f;
    public float tailFinHeight = 0.23f;
    public float tailFinLength = 0.45f;
    public float headLength = 0.781f;

    // Use this for initialization
    void Start()
    {
        remake();
    }

    // Update is called once per frame
    void Update()
    {
        // Swings between -38 and 18 degrees about x, at 20 radians per second of game time, or
        // about 3.2 flaps per second.
        float angle = -10 + 28*Mathf.Cos (Time.time*20);

        Mouth.localRotation = Quaternion.Euler(angle, 0, 0);
    }

	void remake()
	{
        BodyMiddle.localScale = new Vector3(width, height, bodyLength);
        BodyMiddle.localPosition = new Vector3(0, 0, -bodyLength/2);

        Head.localPosition =new Vector3(0, 0, -bodyLength);
        // 0.707 makes the head, fin placement and tail about 70.7% of the body height.
        Head.localScale = new Vector3(width, height*0.707f, headLength);

        Mouth.localPosition = new Vector3(0, height * -0.25f, -bodyLength);

        Fin.localPosition= new Vector3(0, height/2 * 0.707f, -bodyLength/2);

        BodyTail.localScale = new Vector3(width, height*0.707f, tailLength);

        // The tail fins sit tailFinHeight/2 above and below the tail's axis, half the tail's
        // length along +z.
        TailTop.localPosition = new Vector3(0, tailFinHeight / 2, tailLength/2);
        TailBottom.localPosition = new Vector3(0, -tailFinHeight / 2, tailLength/2);

        TailTop.localScale = new Vector3(width, tailFinHeight, tailFinLength);
        TailBottom.localScale = new Vector3(width, tailFinHeight, tailFinLength);
	}
}
