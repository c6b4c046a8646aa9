using UnityEngine;
using System.Collections;

public class BeginningManager : MonoBehaviour
{
    public GameObject compass;
    public GameObject bottle;
    public VoiceManager voiceManager;

    // Use this for initialization
    void Start()
    {
        // The Wwise state is set before the music event is posted, so it is already in place when
        // the theme starts.
        AkSoundEngine.SetState("Beats", "Beginning");
        AkSoundEngine.PostEvent("Ocean1", this.gameObject);
        AkSoundEngine.PostEvent("Broken_Home_Theme", this.gameObject);
        compass.gameObject.SetActive(false);
        bottle.gameObject.SetActive(false);
        StartCoroutine(Beginning());

    }

    /// <summary>
    /// Sequence: 1 s pause, the first line in full, then the compass. After 2 s the second line
    /// starts, and the bottle appears 5 s later while that line may still play.
    /// </summary>
    public IEnumerator Beginning()
    {
        yield return new WaitForSeconds(1);
        // Yielding the IEnumerator waits for the line to finish. The second line is started
        // without waiting.
        yield return voiceManager.PlayVoice(0);
        compass.SetActive(true);
        yield return new WaitForSeconds(2);
        StartCoroutine(voiceManager.PlayVoice(1));
        yield return new WaitForSeconds(5);
        bottle.SetActive(true);
    }
}
