/*
 * Groups interactable objects with a checked flag, which marks a lab as searched and found empty
 * during one night.
 */
using System.Collections.Generic;
using UnityEngine;

public class Laboratory
{
    bool isCheked;
    private List<InteractableObject> labObjects =  new List<InteractableObject>();
    public Laboratory()
    {
        isCheked = false;
    }

    public bool IsCheked()
    {
        return isCheked;
    }

    public void AddObjectsInLab(List<InteractableObject> interactableObjects)
    {
        labObjects.AddRange(interactableObjects);
    }

    /// <summary>
    /// Returns the internal list itself, not a copy.
    /// </summary>
    public List<InteractableObject> GetLabObjects()
    {
        return labObjects;
    }

    public void LaboratoryChecked()
    {
        isCheked = true;
    }

    public void LaboratoryUnchecked()
    {
        isCheked = false;
    }

}
