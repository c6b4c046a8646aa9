/*
 * Checks the opening: BeginningManager's sound calls, voice lines and timed showing of compass and
 * bottle, read from AkSoundEngine.Calls and activeSelf, and Curtain's fades, read from the Image
 * alpha and SceneManager.Loaded.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class OpeningTests : SceneTest
{
    [Fact]
    public void OpeningSetsStatePlaysLinesAndShowsCompassThenBottle()
    {
        GameObject compass = new GameObject("compass");
        GameObject bottle = new GameObject("bottle");
        VoiceManager voice = new GameObject("voice").AddComponent<VoiceManager>();
        voice.voiceEvents = new[] { "Line0", "Line1" };
        voice.voiceLengths = new[] { 3f, 20f };
        BeginningManager manager = new GameObject("manager").AddComponent<BeginningManager>();
        manager.compass = compass;
        manager.bottle = bottle;
        manager.voiceManager = voice;

        RunTo(1f);
        // The state is set and both events go out on the manager's object within the first second,
        // while compass and bottle stay hidden.
        Assert.Equal(new[] { "SetState Beats Beginning", "PostEvent Ocean1 manager", "PostEvent Broken_Home_Theme manager" }, AkSoundEngine.Calls);
        Assert.False(compass.activeSelf);
        Assert.False(bottle.activeSelf);
        RunTo(1.25f);
        // VoiceManager posts each line on its own object.
        Assert.Equal("PostEvent Line0 voice", AkSoundEngine.Calls.Last());
        RunTo(4f);
        Assert.False(compass.activeSelf);
        // Line0 lasts 3 s and was posted by 1.25, so the compass appears between 4 and 4.25.
        RunTo(4.25f);
        Assert.True(compass.activeSelf);
        RunTo(6f);
        // No call comes between the first line and 6 s.
        Assert.Equal(4, AkSoundEngine.Calls.Count);
        RunTo(6.25f);
        Assert.Equal("PostEvent Line1 voice", AkSoundEngine.Calls.Last());
        RunTo(11f);
        Assert.False(bottle.activeSelf);
        // The bottle appears between 11 and 11.25, well before Line1's 20 s run out.
        RunTo(11.25f);
        Assert.True(bottle.activeSelf);
    }

    static (Curtain, Image) MakeCurtain(float alpha)
    {
        GameObject g = new GameObject("curtain");
        Image image = g.AddComponent<Image>();
        // Distinct rgb values show that the fades change alpha only.
        image.color = new Color(0.2f, 0.4f, 0.6f, alpha);
        return (g.AddComponent<Curtain>(), image);
    }

    [Fact]
    public void FadeToScenePostsFlashbackRaisesAlphaToOneThenLoads()
    {
        (Curtain curtain, Image image) = MakeCurtain(0.5f);
        curtain.FadeToScene(15, "Next");
        // Posted at once, before any frame.
        Assert.Equal(new[] { "PostEvent Flashback curtain" }, AkSoundEngine.Calls);
        List<float> alphas = new List<float> { image.color.a };
        while (SceneManager.Loaded.Count == 0)
        {
            PlayerLoop.Frame(0.02f);
            alphas.Add(image.color.a);
        }
        // Alpha drops from 0.5 to 0 at the call, never falls after, and reaches exactly 1 only on
        // the last frame, when the scene is loaded and emptied.
        Assert.Equal(0, alphas[0]);
        Assert.Equal(alphas.OrderBy(a => a), alphas);
        Assert.True(alphas[alphas.Count - 2] < 1);
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 1), image.color);
        Assert.Equal(new[] { "Next" }, SceneManager.Loaded);
        Assert.Empty(PlayerLoop.Scene);
    }

    [Fact]
    public void FadeToTransparentLowersAlphaToZero()
    {
        (Curtain curtain, Image image) = MakeCurtain(0.3f);
        curtain.StartCoroutine(curtain.FadeToTransparent(30));
        Assert.Equal(1, image.color.a);
        PlayerLoop.Frame(0.02f);
        // One frame of 0.02 s takes alpha from 1 to 0.7.
        Assert.Equal(0.7f, image.color.a, 4);
        RunTo(1);
        Assert.Equal(new Color(0.2f, 0.4f, 0.6f, 0), image.color);
    }
}
