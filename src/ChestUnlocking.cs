/*
 * Runs a combination lock whose digits live as text in the numbers labels. The up and down buttons
 * step one digit through 0 to 9, wrapping at both ends. The unlock button joins every digit and
 * compares the result with answer. On a match it swaps the sprites, replaces CloseUpMode with
 * UnlockedObject, tags the chest "Unlocked" and removes the button.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;
using TMPro;

public class ChestUnlocking : MonoBehaviour
{
    public Image chestCloseUp;          // Chest close up object
    public GameObject chest;            // Chest object

    public string answer;               // The expected input for unlock
    public TextMeshProUGUI[] numbers;   // The input object

    /// <summary>
    /// numberPlace counts from 1, so 2 edits numbers[1]; a "9" becomes "0".
    /// </summary>
    public void OnUpButtonPressed(int numberPlace)
    {
        // Each label must hold a single integer, or int.Parse throws.
        if (int.Parse(numbers[numberPlace - 1].text) < 9)
        {
            numbers[numberPlace - 1].text = (int.Parse(numbers[numberPlace - 1].text) + 1).ToString();
        }
        else
        {
            numbers[numberPlace - 1].text = "0";
        }
    }

    public void OnDownButtonPressed(int numberPlace)
    {
        if (int.Parse(numbers[numberPlace - 1].text) > 0)
        {
            numbers[numberPlace - 1].text = (int.Parse(numbers[numberPlace - 1].text) - 1).ToString();
        }
        else
        {
            numbers[numberPlace - 1].text = "9";
        }
    }

    public void OnUnlockButtonPressed(GameObject unlockButton)
    {
        string usrInput = "";

        // Create the input
        for (int i = 0; i < numbers.Length; i++)
        {
            // Digits 1, 2, 3, 4 give "1234", so answer needs exactly numbers.Length digits with no
            // separators.
            usrInput += numbers[i].text;
        }

        // Unlock if expected answer
        if (usrInput == answer)
        {
            chestCloseUp.sprite = Resources.Load<Sprite>("ChestUnlockedCloseUp");
            chest.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("ChestOpen");
            // Removing CloseUpMode stops the chest reopening its close-up.
            Destroy(chest.GetComponent<CloseUpMode>());
            chest.AddComponent<UnlockedObject>();
            chest.tag = "Unlocked";

            Destroy(unlockButton);
        }
    }

    public void OnExitArrowPressed()
    {
        // Set close up object to false to exit close up mode
        chestCloseUp.gameObject.SetActive(false);
        GameManager.inspectionMode = false;

        // The unlock tag decides whether leaving plays the chest sound.
        if (chest.tag == "Unlocked")
        {
            GetComponent<SoundManager>().Play("Chest");
        }
    }
}
