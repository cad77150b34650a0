using UnityEngine;

public class ClickableObject: MonoBehaviour
{
    private Material defaultMaterial;

    // Start is called before the first frame update
    void Start()
    {
        // Caches the material the sprite starts with, so OnMouseExit can restore it after the
        // outline swap.
        defaultMaterial = GetComponent<SpriteRenderer>().material;
    }

    // This will activate whenever the mouse is hovering over the object, if not in inspection mode it will highlight the border of the object
    void OnMouseOver()
    {
        // No outline during inspection. An outline applied before inspection began stays until the
        // mouse leaves.
        if (!GameManager.inspectionMode)
        {
            GetComponent<SpriteRenderer>().material = Resources.Load<Material>("Materials/Outline");
        }
    }

    // This will activate when the mouse moves away from the object, it will then remove the border highlight
    void OnMouseExit()
    {
        GetComponent<SpriteRenderer>().material = defaultMaterial;
    }
}
