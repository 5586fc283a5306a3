/*
 * Holds at most one carried object on a table. PutObjectAtCakeTable accepts an object only while
 * the slot is empty and snaps it to cakeTablePoint, TakeObjectFrom empties the slot, and
 * ChekIngerdientsInObject reports the held object so a searcher can find it.
 */
using UnityEngine;

public class CakeTable : InteractableObject
{
    public CarringObject cakeTableObject;

    [SerializeField]
    Transform cakeTablePoint;

    Material cakeTablelight;

    private void Awake()
    {
        // The lit material is found by position among child renderers and materials, so reordering
        // them changes what ChangeLight recolors.
        cakeTablelight = GetComponentsInChildren<Renderer>()[2].GetComponentInChildren<Renderer>().materials[1];
    }

    public void ChangeLight(Color color)
    {
        cakeTablelight.color = color;
    }

    public bool PutObjectAtCakeTable(CarringObject obj)
    {
        if (cakeTableObject == null)
        {
            cakeTableObject = obj;
            obj.PutAtPosition(cakeTablePoint);
            return true;
        }
        else
        {
            Debug.Log("No place");
            return false;
        }
    }

    public void TakeObjectFromCakeTable()
    {
        cakeTableObject = null;
    }

    public override void TakeObjectFrom(string str)
    {
        TakeObjectFromCakeTable();
    }

    /// <summary>
    /// objPosition is null in both branches because the table has a single slot, and TakeObjectFrom
    /// ignores its argument.
    /// </summary>
    public override bool ChekIngerdientsInObject(out CarringObject obj, out string objPosition)
    {

        if (cakeTableObject != null)
        {
            obj = cakeTableObject;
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
