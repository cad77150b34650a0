using UnityEngine;

/// <summary>
/// Added at runtime to a collected key item. It can be dragged onto the Unlockable whose
/// keyObjectName equals this object's name.
/// </summary>
public class InventoryItem : MonoBehaviour
{
    [HideInInspector]
    public Vector3 startPosition;
    private GameObject targetUnlockable = null; // This will become the object which this item is meant to unlock
    private bool collided = false;              // This will be set to true by OnTriggerEnter2D when the object collides with an unlockable object

    void OnMouseDrag()
    {
        if (!GameManager.inspectionMode)
        {
            // Update the position of the object to follow the cursor until released
            Vector2 screenPos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // The cast to Vector2 drops the camera's z, so the item is placed at z 0.
            transform.position = screenPos;
        }
    }

    void OnMouseUp()
    {
        // Checked on release, so the item must still overlap its matching target when the button
        // is let go.
        if (collided)
        {
            // If collided with an unlockable, unlock it
            UnlockObject();
        }
        else
        {
            // If not, return to start position
            gameObject.transform.position = startPosition;
        }
    }

    // This function handles unlocking unlockable objects
    void UnlockObject()
    {
        // Play sound
        GameObject.Find("Manager").GetComponent<SoundManager>().Play(targetUnlockable.name);

        // Change sprite and tag
        targetUnlockable.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>(targetUnlockable.name + "Open");
        // The target's name is also its sound name and its sprite name plus "Open", e.g. "Drawer2"
        // loads "Drawer2Open".
        targetUnlockable.tag = "Unlocked";

        // Change script on unlocked object
        Destroy(targetUnlockable.GetComponent<UnlockableObject>());
        // UnlockedObject looks up "Peek" + this name when enabled, so a matching peek object must
        // exist.
        targetUnlockable.AddComponent<UnlockedObject>();

        // Lowers the count and frees this item's slot so another item can be added.
        InventoryManager.itemsCollected--;
        GameObject.Find("Manager").GetComponent<InventoryManager>().keyItems.Remove(gameObject);
        Destroy(gameObject);
    }
    
    // This is used to check when the key item collides with an unlockable object
    private void OnTriggerEnter2D(Collider2D other)
    {
        // Check for unlockable name
        if (other.tag == "Unlockable" && gameObject.name == other.GetComponent<UnlockableObject>().GetKeyObjectName())
        {
            // This will be the object the key is meant to unlock
            targetUnlockable = other.gameObject;
            // Only a matching pair sets this, so dropping on the wrong lock sends the item back to
            // its slot.
            collided = true;
        }
    }

    // This is used to check when the key item stops colliding with an unlockable object
    private void OnTriggerExit2D(Collider2D other)
    {
        // The tag check must come first, because only Unlockable objects carry UnlockableObject.
        if (other.tag == "Unlockable" && gameObject.name == other.GetComponent<UnlockableObject>().GetKeyObjectName())
        {
            collided = false;
        }
    }
}
