using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Intro: the title fades after 5 s, then the letter fades in, and the exit button fades the screen
/// out and hands control to the game.
/// </summary>
public class StartScreen : MonoBehaviour
{
    YieldInstruction fadeInstruction = new YieldInstruction();
    public TextMeshProUGUI letterText;      // The letter description text
    public TextMeshProUGUI titleText;       // The ring title text
    public Image exitButton;                // The exit button to enter the game
    public Image letter;                    // The letter itself
    public float fadeTime;

    void Start()
    {
        // Start to enter the main game after 5 seconds of watching the start screen
        Invoke("StartGame", 5f);
        // Disable letter exit button on startup
        exitButton.GetComponent<Button>().enabled = false;
    }

    //Initial func on start
    public void StartGame()
    {
        // Called by name through Invoke in Start, so renaming it breaks the delayed call.
        StartCoroutine(FadeOutTitle());
    }

    /* This button is placed on the start screen via the unity inspector window */
    public void OnExitButtonPressed()
    {
        // Disabled so a second press cannot start another fade-out.
        exitButton.GetComponent<Button>().enabled = false;

        StartCoroutine(FadeOut());
    }


    //Coroutines functions   
    IEnumerator FadeOutTitle()
    {
        float elapsedTime = 0.0f;
        Color c_w = Color.white;

        // The title fade is fixed at 3 seconds, independent of fadeTime.
        while (elapsedTime < 3f)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            c_w.a = 1f - Mathf.Clamp(elapsedTime / 3f, 0f, 1f);
            titleText.color = c_w;
        }

        // The letter fades in only after the title is gone.
        StartCoroutine(FadeIn());
    }

    IEnumerator FadeIn()
    {
        float elapsedTime = 0.0f;
        Color c_b = Color.black;
        Color c_w = Color.white;

        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            // Clamp method takes 3 arguments: current value, min value, max value
            c_b.a = Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            c_w.a = Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            letterText.color = c_b;
            exitButton.color = c_w;
            letter.color = c_w;
        }

        // Enabled only once the letter is fully shown, so the player cannot leave mid-fade.
        exitButton.GetComponent<Button>().enabled = true;
    }

    IEnumerator FadeOut()
    {
        float elapsedTime = 0.0f;
        Color c_b = Color.black;
        Color c_w = Color.white;

        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            // Clamp method takes 3 arguments: current value, min value, max value
            c_b.a = 1.0f - Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            c_w.a = 1.0f - Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            // The screen's own Image fades too, revealing the scene behind it.
            gameObject.GetComponent<Image>().color = c_b;
            letterText.color = c_b;
            exitButton.color = c_w;
            letter.color = c_w;
        }

        // Clears the flag set in GameManager.Awake, so only from here can world objects be
        // clicked.
        GameManager.inspectionMode = false;
        gameObject.SetActive(false);
    }
}
