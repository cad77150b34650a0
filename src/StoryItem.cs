using UnityEngine;

public class StoryItem : MonoBehaviour
{
    private GameObject manager;

    // Initialize the manager game object 
    private void OnEnable()
    {
        // Needs an object named "Manager" that carries GameManager. OnEnable also runs when this
        // script is added at runtime.
        manager = GameObject.Find("Manager");
    }

    // This function activates when it is clicked on (Left mouse button)
    void OnMouseDown()
    {
        // Check if it's not in inspection mode already and if so, allow the item to be inspected 
        if (!GameManager.inspectionMode)
        {
            // Must be set first, because StartInspection reads it immediately.
            InspectionMode.inspectedItemObject = gameObject;
            manager.GetComponent<GameManager>().EnableInspectionMode();
        }
    }
}
