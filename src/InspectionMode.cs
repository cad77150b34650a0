using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

/// <summary>
/// Full-screen view of a clicked story item. inspectedItemObject must be set before StartInspection
/// and is cleared at the end of StopInspection.
/// </summary>
public class InspectionMode : MonoBehaviour
{
    YieldInstruction fadeInstruction = new YieldInstruction();

    /// <summary>
    /// Static, so StoryItem can hand over the clicked object without holding a reference.
    /// </summary>
    public static GameObject inspectedItemObject;    // The story item in the world 
    public Image background;                         // Inspect mode background 
    public Image inspectedItem;                      // The sprite that takes the place of the "in game" version of the story item
    public Image exitButton;                         // Used to exit inspect mode
    public TextMeshProUGUI storyText;                // The story description text 
    public TextMeshProUGUI storyTextEnd;             // Ending story description text 
    public TextMeshProUGUI titleText;                // The story title 
    public StoryTexts storyTexts;                    // The set of strings for the story text
    public float fadeTime; 
    public float targetAlpha;

    private InventoryManager inventoryManager; 

    void Start()
    {
        inventoryManager = GetComponent<InventoryManager>();
    }

    /*
        This function updates the inspect mode image, title and story description whenever the mode is enabled
        It also enables the exit button and has a check in case the item is the ending ring box, which behaves differently
    */
    public void StartInspection()
    {
        // The GameObject name picks this branch, the story text and the title, so it must match
        // the StoryTexts cases exactly.
        if (inspectedItemObject.name != "Ring Box")
        {
            exitButton.GetComponent<Button>().enabled = true;
        }
        else
        {
            // Checking if the inspected item is the ending item and if it is, then enable the end story text and ending sequence
            storyTextEnd.gameObject.SetActive(true);
            // The end text starts transparent. FadeIn raises it with the rest, and Ending fades it
            // out last.
            storyTextEnd.color = new Color(
                storyTextEnd.color.r,
                storyTextEnd.color.g,
                storyTextEnd.color.b,
                0
            );

            GetComponent<Ending>().StartEnding();
            // The exit button is hidden, so this view stays up until Ending quits the game.
            exitButton.GetComponent<Image>().enabled = false;
        }

        storyText.text = storyTexts.GetStoryText(inspectedItemObject.name);
        titleText.text = inspectedItemObject.name;

        // Reuses the world sprite so the close-up matches the clicked object.
        inspectedItem.sprite = inspectedItemObject.GetComponent<SpriteRenderer>().sprite;

        background.gameObject.SetActive(true);
        StartCoroutine(FadeIn());
    }

    /*
        This function disables the exit button, starts the fade out sequence to exit inspect mode and checks if the item is a key item,
        in which case it is added into the inventory
    */
    public void StopInspection()
    {
        // Disabled first, so a second press during the fade-out cannot run this again after
        // inspectedItemObject has been cleared.
        exitButton.GetComponent<Button>().enabled = false;

        StartCoroutine(FadeOut());
        
        // Must run before the reference is cleared below. Moving the item into the inventory
        // removes its StoryItem, so it cannot be inspected again.
        if (inspectedItemObject.tag == "KeyItem")
        {
            inventoryManager.AddToInventory(inspectedItemObject);
        }

        inspectedItemObject = null;
    }

    IEnumerator FadeIn()
    {
        float elapsedTime = 0.0f;   // used to keep track of how long it's been fading in/out
        Color c_b = background.color;
        Color c_w = inspectedItem.color;

        // Background alpha is 2 * elapsed / fadeTime, capped at targetAlpha. With targetAlpha 0.8
        // and fadeTime 1 it is full at 0.4 s, while text and item reach 1 at fadeTime.
        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            // Clamp method takes 3 arguments: current value, min value, max value
            c_b.a = Mathf.Clamp(elapsedTime*2 / fadeTime, 0f, targetAlpha);
            c_w.a = Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            background.color = c_b;
            storyText.color = c_w;
            storyTextEnd.color = c_w;
            titleText.color = c_w;
            exitButton.color = c_w;
            inspectedItem.color = c_w;
        }
    }

    IEnumerator FadeOut()
    {
        float elapsedTime = 0.0f;   // used to keep track of how long it's been fading in/out
        Color c_b = background.color;
        Color c_w = inspectedItem.color;

        // The clamp floor of 1 - targetAlpha keeps the background at or below targetAlpha. With
        // targetAlpha 0.8 it holds at 0.8 for the first 20% of fadeTime, then falls to 0.
        while (elapsedTime < fadeTime)
        {
            yield return fadeInstruction;
            elapsedTime += Time.deltaTime;

            // Clamp method takes 3 arguments: current value, min value, max value
            c_b.a = 1.0f - Mathf.Clamp(elapsedTime / fadeTime, 1f-targetAlpha, 1f);
            c_w.a = 1.0f - Mathf.Clamp(elapsedTime / fadeTime, 0f, 1f);
            background.color = c_b;
            storyText.color = c_w;
            titleText.color = c_w;
            exitButton.color = c_w;
            inspectedItem.color = c_w;
        }

        // Runs only after the fade, so world clicks stay blocked until the view is gone.
        background.gameObject.SetActive(false);
        GameManager.inspectionMode = false;
    }
}
