/*
 * Holds one object at a time and heats it on request. Hot needs an occupied slot, and heating a
 * frozen object brings it back to normal. With only one slot, objPosition stays null and
 * TakeObjectFrom ignores its key.
 */
using UnityEngine;

public class Stove : InteractableObject
{
    public CarringObject stoveObject;

    [SerializeField] private Transform stovePoint;

    public bool PutObjectAtStove(CarringObject obj)
    {
        if (stoveObject == null)
        {
            stoveObject = obj;
            obj.PutAtPosition(stovePoint);
            return true;
        }
        Debug.Log("No place");
        return false;
    }

    public void Hot()
    {
        stoveObject.ObjectChange(ObjectState.hot);
    }

    public void TakeObjectFromStove()
    {
        stoveObject = null;
    }

    override public void TakeObjectFrom(string str)
    {
        TakeObjectFromStove();
    }

    override public bool ChekIngerdientsInObject(out CarringObject obj, out string objPosition)
    {
        if (stoveObject != null)
        {
            obj = stoveObject;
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
