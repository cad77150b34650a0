using UnityEngine;

public class UnlockedObject : MonoBehaviour
{
    private GameObject peekObject; // The peek mode view object for this item 

    // Initialize the peek object for this item 
    void OnEnable()
    {
        // Transform.Find also finds inactive children, which matters because peek views are hidden
        // until clicked. The "PeekObjects" root itself must be active.
        peekObject = GameObject.Find("PeekObjects").transform.Find("Peek" + gameObject.name).gameObject;
    }

    // If this object is pressed, activate the corresponding peek object
    void OnMouseDown()
    {
        // GameManager mirrors this into the blocker on the next frame. ExitPeekMode clears it.
        GameManager.peekingMode = true;
        peekObject.SetActive(true);
    }
}
