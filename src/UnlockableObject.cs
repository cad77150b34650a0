using UnityEngine;

public class UnlockableObject : MonoBehaviour
{
    /// <summary>
    /// Must equal the key item's GameObject name exactly. ExitPeekMode sets it to "Crowbar" at
    /// runtime.
    /// </summary>
    public string keyObjectName; // The name to check collision with 

    public string GetKeyObjectName()
    {
        return keyObjectName;
    }
}
