/*
 * Runs the closing sequence as a chain of timed fades. StartEnding schedules four fade-outs with
 * Invoke, one fadeTime apart. When the last of these finishes, it starts the background fade,
 * which starts the credit fade-in, then the credit fade-out, and finally a quit two seconds later.
 * Each coroutine adds Time.deltaTime to elapsedTime every frame and writes a fixed white or black
 * colour whose alpha is taken from elapsedTime / fadeTime.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using TMPro;

public class Ending : MonoBehaviour
{
    /// <summary>
    /// Yielding this plain instruction resumes the coroutine on the next frame.
    /// </summary>
    YieldInstruction fadeInstruction = new YieldInstruction();

    public TextMeshProUGUI storyText;
    public TextMeshProUGUI storyTextEnd;
    public TextMeshProUGUI titleText;
    public TextMeshProUGUI creditText;
    public Image inspectItem;
    public Image background;
    public float fadeTime;
    public float targetAlpha;

    public void StartEnding()
    {
        // With fadeTime 2 the item fades at 3 s, the title at 5 s, the story text at 7 s and the
        // end text at 9 s, each for 2 s, so they never overlap.
        Invoke("StartFadeOutItem", fadeTime + 1f);
        Invoke("StartFadeOutTitleText", fadeTime * 2f + 1f);
        Invoke("StartFadeOutStoryText", fadeTime * 3f + 1f);
        Invoke("StartFadeOutStoryTextEnd", fadeTime * 4f + 1f);
    }

    void StartFadeOutItem()
    {
        StartCoroutine(FadeOutItem());
    }

    void StartFadeOutTitleText()
    {
        StartCoroutine(FadeOutTitleText());
    }

    void StartFadeOutStoryText()
    {
        StartCoroutine(FadeOutStoryText());
    }

    void StartFadeOutStoryTextEnd()
    {
        StartCoroutine(FadeOutStoryTextEnd());
    }

    IEnumerator FadeOutItem()
    {
        float elapsedTime = 0.0f;
        // Starts from opaque white rather than the image's own colour, so any tint is replaced.
        Color c_w = Color.white;

        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            // Clamp method takes 3 arguments: current value, min value, max value
            c_w.a = 1.0f - Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            inspectItem.color = c_w;
        }
    }

    IEnumerator FadeOutTitleText()
    {
        float elapsedTime = 0.0f;
        Color c_w = Color.white;

        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            // Clamp method takes 3 arguments: current value, min value, max value
            c_w.a = 1.0f - Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            titleText.color = c_w;

        }
    }


    IEnumerator FadeOutStoryText()
    {
        float elapsedTime = 0.0f;
        Color c_w = Color.white;

        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            // Clamp method takes 3 arguments: current value, min value, max value
            c_w.a = 1.0f - Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            storyText.color = c_w;

        }
    }

    IEnumerator FadeOutStoryTextEnd()
    {
        float elapsedTime = 0.0f;
        Color c_w = Color.white;

        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            // Clamp method takes 3 arguments: current value, min value, max value
            c_w.a = 1.0f - Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            storyTextEnd.color = c_w;

        }

        // The background starts darkening only once the end text has gone.
        StartCoroutine(FadeOutBackground());
    }

    IEnumerator FadeOutBackground()
    {
        // Starting at 0.7 shortens this fade: with fadeTime 2 it lasts 1.3 s. Because the clamp's
        // lower bound is targetAlpha, alpha jumps to at least targetAlpha on the first frame and
        // ends at 1, fully black.
        float elapsedTime = 0.7f;
        Color c_b = Color.black;

        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            // Clamp method takes 3 arguments: current value, min value, max value
            c_b.a = Mathf.Clamp(elapsedTime / fadeTime, targetAlpha, 1f);
            background.color = c_b;
        }

        StartCoroutine(FadeInCreditText());
    }

    IEnumerator FadeInCreditText()
    {
        float elapsedTime = 0.0f;
        Color c_w = Color.white;

        // The loop runs a fixed 3 s, but alpha is measured against fadeTime. With fadeTime 2 the
        // credits are opaque after 2 s; with fadeTime 5 they stop at 0.6.
        while (elapsedTime < 3f)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            // Clamp method takes 3 arguments: current value, min value, max value
            c_w.a = Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            creditText.color = c_w;

        }

        StartCoroutine(FadeOutCreditText());
    }

    IEnumerator FadeOutCreditText()
    {
        float elapsedTime = 0.0f;
        Color c_w = Color.white;

        // With fadeTime 2 the credits are clear after 2 s and stay clear for the remaining 2 s of
        // the loop.
        while (elapsedTime < 4f)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            // Clamp method takes 3 arguments: current value, min value, max value
            c_w.a = 1.0f - Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            creditText.color = c_w;
        }

        // Application.Quit has no effect inside the editor.
        Invoke("ExitGame", 2f);
    }

    void ExitGame()
    {
        Application.Quit();
    }
}
