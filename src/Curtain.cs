/*
 * Fades the UI Image on this object between transparent and opaque while keeping its RGB. It can
 * also chain an opaque fade into a scene load. FadeToSceneRoutine posts a sound event, waits for
 * the fade to finish, and only then loads the scene, so the screen is covered during the switch.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class Curtain : MonoBehaviour
{
    public void FadeToScene(float speed, string sceneName)
    {
        StartCoroutine(FadeToSceneRoutine(speed, sceneName));
    }

    public IEnumerator FadeToSceneRoutine(float speed, string sceneName)
    {
        AkSoundEngine.PostEvent("Flashback", this.gameObject);

        yield return FadeToOpaque(speed);
        SceneManager.LoadScene(sceneName);

    }

    public IEnumerator FadeToOpaque(float speed)
    {
        Color currentColor = GetComponent<UnityEngine.UI.Image>().color;
        float alpha = 0;

        while (alpha < 1)
        {
            GetComponent<UnityEngine.UI.Image>().color = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
            yield return new WaitForSeconds(0.01f);
            // speed must be positive or the loop never ends. Each step waits at least 0.01 s, so
            // speed 1 takes about 100 steps; alpha can overshoot 1, which is why the final line
            // sets exactly 1.
            alpha += speed / 100;
        }
        GetComponent<UnityEngine.UI.Image>().color = new Color(currentColor.r, currentColor.g, currentColor.b, 1);
    }

    public IEnumerator FadeToTransparent(float speed)
    {
        Color currentColor = GetComponent<UnityEngine.UI.Image>().color;
        float alpha = 1;

        while (alpha > 0)
        {
            GetComponent<UnityEngine.UI.Image>().color = new Color(currentColor.r, currentColor.g, currentColor.b, alpha);
            yield return new WaitForSeconds(0.01f);
            // Mirrors FadeToOpaque: alpha falls by speed/100 per step, and the last line pins it
            // to exactly 0.
            alpha -= speed / 100;
        }
        GetComponent<UnityEngine.UI.Image>().color = new Color(currentColor.r, currentColor.g, currentColor.b, 0);
    }
}
