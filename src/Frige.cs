/*
 * Holds one object at a time and freezes it on request. Frize needs an occupied slot, and freezing
 * a hot object brings it back to normal. With only one slot, objPosition stays null and
 * TakeObjectFrom ignores its key.
 */
using UnityEngine;

public class Frige : InteractableObject
{
    public CarringObject frigeObject;

    [SerializeField] private Transform frigePoint;

    public bool PutObjectAtFrege(CarringObject obj)
    {
        if (frigeObject == null)
        {
            frigeObject = obj;
            obj.PutAtPosition(frigePoint);
            return true;
        }
        Debug.Log("No place");
        return false;
    }

    public void Frize()
    {
        frigeObject.ObjectChange(ObjectState.freze);
    }

    public void TakeObjectFromFrige()
    {
        frigeObject = null;
    }

    override public void TakeObjectFrom(string str)
    {
        TakeObjectFromFrige();
    }

    override public bool ChekIngerdientsInObject(out CarringObject obj, out string objPosition)
    {
        if(frigeObject != null)
        {
            obj = frigeObject;
            objPosition = null;
            return true;
        }
        else
        {
            obj = null;
            objPosition = null;
            return false;
        }
    }
}
