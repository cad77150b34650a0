/*
 * When clicked outside inspection, it hides the peek view that is its parent and clears
 * peekingMode. From the drawer peek, it also turns the drawer back into an unlockable that the
 * crowbar opens.
 */
using UnityEngine;

public class ExitPeekMode : MonoBehaviour
{
    void OnMouseDown()
    {
        if (!GameManager.inspectionMode)
        {
            // If the box is inside the drawer, show the box sprite on the drawer
            if (transform.parent.name == "PeekDrawer")
            {
                GameObject.Find("Unlockables/Drawer").GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Drawer");
                GameObject.Find("Unlockables/Drawer").tag = "Unlockable";
                Destroy(GameObject.Find("Unlockables/Drawer").GetComponent<UnlockedObject>());
                GameObject.Find("Unlockables/Drawer").AddComponent<UnlockableObject>();
                GameObject.Find("Unlockables/Drawer").GetComponent<UnlockableObject>().keyObjectName = "Crowbar";
                // Every Find above needs the name "Drawer", so renaming must come last. The new
                // name then feeds the "Drawer2Open" sprite and "PeekDrawer2" lookups.
                GameObject.Find("Unlockables/Drawer").name = "Drawer2";
            }

            GameManager.peekingMode = false;
            transform.parent.gameObject.SetActive(false);
        }
    }
}
