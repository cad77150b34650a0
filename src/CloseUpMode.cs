using UnityEngine;

public class CloseUpMode : MonoBehaviour
{
    public GameObject chestCloseUp; // The close up object to be accessed

    // This function will activate on clicking an object that has the close up mode attatched
    void OnMouseDown()
    {
        // Show the close up item by setting it to active if not in inspection mode
        if (!GameManager.inspectionMode && !GameManager.peekingMode)
        {
            // This flag blocks other clicks and hover outlines until the exit arrow clears it.
            GameManager.inspectionMode = true;
            chestCloseUp.SetActive(true);
        }
    }
}
