using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds the global flags that gate clicks. While either flag is true, most clickable scripts
/// ignore input.
/// </summary>
public class GameManager : MonoBehaviour
{
    public static bool inspectionMode;  // Set in lots of other scripts
    public static bool peekingMode;     // Set in ExitPeekMode.cs

    public GameObject blocker;          // Used to block objects from being clicked in peek mode

    /// <summary>
    /// Awake runs before any Start, so clicks are blocked before the start screen begins.
    /// StartScreen clears the flag when its fade-out ends.
    /// </summary>
    void Awake()
    {
        // Set to true on startup to stop player from clicking objects on startup 
        inspectionMode = true;
    }

    void Start()
    {
        // Play looping music on start 
        GetComponent<SoundManager>().Play("Music");
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }

        // This will check if the player is in peek mode and set the blocker active state to prevent the player from clicking objects behind the view
        SetBlockerState();
    }

    void SetBlockerState()
    {
        // Mirrors the static flag every frame, so any script can toggle peekingMode without a
        // reference to the blocker.
        blocker.SetActive(peekingMode);
    }

    // Called from StoryItem.cs
    public void EnableInspectionMode()
    {
        // Set before StartInspection so clicks during the fade-in are ignored. Only
        // InspectionMode.FadeOut clears it.
        inspectionMode = true;
        GetComponent<InspectionMode>().StartInspection();
    }


    /* This button is placed on inspect mode via the unity inspector window */
    public void OnInspectionExitButtonPressed()
    {
        GetComponent<InspectionMode>().StopInspection();
    }
}
