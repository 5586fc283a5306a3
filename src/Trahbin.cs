/*
 * Destroys any object put into it and always reports success.
 */
using UnityEngine;

public class Trahbin : InteractableObject
{
    public bool PutObjectAtTrash(CarringObject obj)
    {
        Destroy(obj.gameObject);
        return true;
    }
}
