using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the voice lines set in the inspector: each is a Wwise event and its length in seconds.
/// </summary>
public class VoiceManager : MonoBehaviour
{
    public string[] voiceEvents;
    public float[] voiceLengths;

    /// <summary>
    /// Posts the line's event on this object and ends once the line's length has passed, so that a
    /// caller yielding it waits for the line to finish.
    /// </summary>
    public IEnumerator PlayVoice(int index)
    {
        AkSoundEngine.PostEvent(voiceEvents[index], this.gameObject);
        yield return new WaitForSeconds(voiceLengths[index]);
    }
}
