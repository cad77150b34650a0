using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Places collected key items into fixed on-screen slots.
/// </summary>
public class InventoryManager : MonoBehaviour
{
    public GameObject inventory;                    // The UI object
    public int inventorySize;                       // The inventory size (using fixed slots of items that have been collected)
    public List<GameObject> slots;                  // The position of the inventory slots in screen space
    public List<GameObject> keyItems = new List<GameObject>(); // The list of keyItems stored in the inventory
    public static int itemsCollected;               // The number of items currently stored

    /*
        This method will adds a new item to the inventory, sets the remaining information for it (depending on what item it is) and starts it floating
        Remove the StoryItem script and add the InventoryItem script to the store it in the inventory
    */
    public void AddToInventory(GameObject KeyItem)
    {
        // Once inventorySize items are held, the item is not added and keeps its tag and
        // StoryItem.
        if (itemsCollected < inventorySize)
        {
            KeyItem.tag = "InventoryItem";

            // Without StoryItem, clicking the item no longer opens inspection.
            Destroy(KeyItem.GetComponent<StoryItem>());

            // The item takes the first slot that no held item starts from, since a used item frees
            // its own slot; slots needs at least inventorySize entries. startPosition is where a
            // missed drop returns the item.
            Vector3 slotPosition = slots.Find(slot => !keyItems.Exists(item => item.GetComponent<InventoryItem>().startPosition.Equals(slot.transform.position))).transform.position;
            KeyItem.transform.position = slotPosition;
            KeyItem.AddComponent<InventoryItem>();
            KeyItem.GetComponent<InventoryItem>().startPosition = slotPosition;

            KeyItem.GetComponent<SpriteRenderer>().sortingLayerName = "InventoryItem";
            KeyItem.transform.localScale = new Vector3(2, 2, 0);
            // Parenting after placement keeps the item at the slot's world position.
            KeyItem.transform.parent = inventory.transform;

            keyItems.Add(KeyItem);

            itemsCollected++;
        }
    }
}
