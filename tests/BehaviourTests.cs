/*
 * Checks three scripts in small scenes: FishEditor's part layout and mouth swing, PointAtCamera's
 * facing, and lightningScript's flicker and PlayLightning. Each test sets inspector fields,
 * advances time with PlayerLoop.Frame or RunTo and asserts on transforms or Light.enabled.
 */
using System;
using UnityEngine;
using Xunit;

public class BehaviourTests : SceneTest
{
    [Fact]
    public void FishPlacesItsPartsAndSwingsTheMouth()
    {
        FishEditor fish = new GameObject("fish").AddComponent<FishEditor>();
        Transform Part(string name) => new GameObject(name).transform;
        fish.Head = Part("Head");
        fish.BodyMiddle = Part("BodyMiddle");
        fish.BodyTail = Part("BodyTail");
        fish.TailTop = Part("TailTop");
        fish.TailBottom = Part("TailBottom");
        fish.Mouth = Part("Mouth");
        fish.Fin = Part("Fin");
        fish.Eye1 = Part("Eye1");
        fish.Eye2 = Part("Eye2");
        fish.bodyLength = 2;
        fish.tailLength = 4;
        fish.width = 1;
        fish.height = 3;
        fish.tailFinHeight = 0.5f;
        fish.tailFinLength = 0.6f;
        fish.headLength = 1.5f;
        float min = 0, max = 0;
        // 200 frames of 0.01 s cover 2 s, over six periods at 20 rad/s, so the swing of -10 ± 28
        // degrees comes near both ends, -38 and 18.
        for (int frame = 0; frame < 200; frame++)
        {
            PlayerLoop.Frame(0.01f);
            Quaternion q = fish.Mouth.localRotation;
            float angle = (float)(2 * Math.Atan2(q.x, q.w) * 180 / Math.PI);
            Assert.Equal(-10 + 28 * Math.Cos(Time.time * 20), angle, 2);
            min = Math.Min(min, angle);
            max = Math.Max(max, angle);
        }
        Assert.InRange(min, -38.01f, -37.9f);
        Assert.InRange(max, 17.9f, 18.01f);
        // Vector3 has no Equals of its own, so the struct's default equality compares each float
        // exactly; the scale here reads as (width, height, bodyLength) = (1, 3, 2).
        Assert.Equal(new Vector3(1, 3, 2), fish.BodyMiddle.localScale);
        Assert.Equal(new Vector3(0, 0, -1), fish.BodyMiddle.localPosition);
        Assert.Equal(new Vector3(0, 0, -2), fish.Head.localPosition);
        // 0.707 scales height: 3 × 0.707 for head and tail, 1.5 × 0.707 for the fin.
        Assert.Equal(new Vector3(1, 3 * 0.707f, 1.5f), fish.Head.localScale);
        Assert.Equal(new Vector3(0, -0.75f, -2), fish.Mouth.localPosition);
        Assert.Equal(new Vector3(0, 1.5f * 0.707f, -1), fish.Fin.localPosition);
        Assert.Equal(new Vector3(1, 3 * 0.707f, 4), fish.BodyTail.localScale);
        Assert.Equal(new Vector3(0, 0.25f, 2), fish.TailTop.localPosition);
        Assert.Equal(new Vector3(0, -0.25f, 2), fish.TailBottom.localPosition);
        Assert.Equal(new Vector3(1, 0.5f, 0.6f), fish.TailBottom.localScale);
    }

    [Fact]
    public void PointAtCameraTurnsItsForwardTowardsTheMainCameraEveryFrame()
    {
        Camera camera = new GameObject("camera").AddComponent<Camera>();
        PointAtCamera sign = new GameObject("sign").AddComponent<PointAtCamera>();
        sign.transform.position = new Vector3(1, 1, 1);
        camera.transform.position = new Vector3(4, 5, 1);
        PlayerLoop.Frame(0.25f);
        // From (1,1,1) to (4,5,1) is (3,4,0), length 5, so forward must be (0.6, 0.8, 0) to 4
        // places.
        Vector3 forward = sign.transform.rotation * Vector3.forward;
        Assert.Equal(0, Vector3.Distance(new Vector3(0.6f, 0.8f, 0), forward), 4);

        camera.transform.position = new Vector3(1, -2, -3);
        PlayerLoop.Frame(0.25f);
        // Now (0,-3,-4)/5: the turn follows the moved camera on the next frame.
        forward = sign.transform.rotation * Vector3.forward;
        Assert.Equal(0, Vector3.Distance(new Vector3(0, -0.6f, -0.8f), forward), 4);
    }

    static lightningScript MakeLightning(float threshhold)
    {
        lightningScript lightning = new GameObject("lightning").AddComponent<lightningScript>();
        lightning.myLight = lightning.gameObject.AddComponent<Light>();
        // The light starts off so the tests see the script switch it.
        lightning.myLight.enabled = false;
        lightning.threshhold = threshhold;
        return lightning;
    }

    [Fact]
    public void LightningTurnsOnOrOffOnlyEveryMinTime()
    {
        lightningScript lightning = MakeLightning(0);
        RunTo(0.5f);
        Assert.False(lightning.myLight.enabled);
        RunTo(0.75f);
        Assert.True(lightning.myLight.enabled);
        lightning.threshhold = 1;
        RunTo(1.25f);
        Assert.True(lightning.myLight.enabled);
        RunTo(1.5f);
        Assert.False(lightning.myLight.enabled);
    }

    [Fact]
    public void PlayLightningFlashesForTheIntervalWhileTheFlickerWaits()
    {
        lightningScript lightning = MakeLightning(1);
        lightning.minTime = 0.1f;
        lightning.myLight.enabled = true;
        // StartCoroutine runs PlayLightning at once, turning the light off before any frame; it is
        // on by 0.25, still on at 1 despite threshhold 1, off after the one-second interval, and
        // threshhold 0 then turns it on.
        lightning.StartCoroutine(lightning.PlayLightning(1));
        Assert.False(lightning.myLight.enabled);
        RunTo(0.25f);
        Assert.True(lightning.myLight.enabled);
        RunTo(1);
        Assert.True(lightning.myLight.enabled);
        RunTo(1.25f);
        Assert.False(lightning.myLight.enabled);
        lightning.threshhold = 0;
        RunTo(1.5f);
        Assert.True(lightning.myLight.enabled);
    }
}
