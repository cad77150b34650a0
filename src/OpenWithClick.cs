using UnityEngine;

public class OpenWithClick : MonoBehaviour
{
    // While the music box is being clicked, open it and keep it open 
    void OnMouseDown()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("RingBoxOpen");
    }

    // When the music box is unclicked, finish the opening sequence and allow the player to collect the ring
    void OnMouseUp()
    {
        // StoryItem is added only on release, so the first click opens the box and a later click
        // inspects it. Removing this script stops the sprite from reloading.
        gameObject.AddComponent<StoryItem>();
        Destroy(GetComponent<OpenWithClick>());
    }
}
