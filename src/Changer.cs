/*
 * Converts one object into another using the book's change schemes. The object in the single input
 * slot is tested against each scheme in list order, and the first scheme that accepts its code
 * gives the prefab index for the output. The input is then destroyed and its slot freed, while the
 * output slot holds the new object until it is taken. The position keys "input" and "output" tie
 * ChekIngerdientsInObject to TakeObjectFrom.
 */
using UnityEngine;

public class Changer : InteractableObject
{
    public CarringObject changerInputObject;
    public CarringObject changerOutputObject;

    [SerializeField] private Transform changerInputPoint;
    [SerializeField] private Transform changerOutputPoint;

    [SerializeField] private RecipesBook book;

    public bool PutObjectAtChanger(CarringObject obj)
    {
        if (changerInputObject == null)
        {
            changerInputObject = obj;
            obj.PutAtPosition(changerInputPoint);
            return true;
        }
        Debug.Log("No place");
        return false;
    }

    public void ChangeObject()
    {
        int nomber;

        foreach (ChangeSheme sh in book.changeShemes)
        {
            // On a match, nomber is an index into book.objects. If no scheme matches, nothing
            // changes and the input stays.
            if(sh.ChekInputObject(changerInputObject.ObjectCode, out nomber))
            {
                GameObject newObject = Instantiate(book.objects[nomber]);
                newObject.GetComponent<CarringObject>().PutAtPosition(changerOutputPoint);
                changerOutputObject = newObject.GetComponent<CarringObject>();

                Destroy(changerInputObject.gameObject);

                // Frees the input slot now. The destroyed object itself disappears at the end of
                // the frame.
                TakeObjectFromChanger("input");
                break;
            }
        }    
    }

    public void TakeObjectFromChanger(string objecPosition)
    {
        // Any key other than the two listed changes nothing.
        switch (objecPosition)
        {
            case "input":
                changerInputObject = null;
                break;
            case "output":
                changerOutputObject = null;
                break;
        }
    }

    override public void TakeObjectFrom(string str)
    {
        TakeObjectFromChanger(str);
    }

    override public bool ChekIngerdientsInObject(out CarringObject obj, out string objPosition)
    {
        // The input slot is reported before the output slot, so the output can be taken only once
        // the input is empty.
        if (changerInputObject != null)
        {
            obj = changerInputObject;
            objPosition = "input";
            return true;
        }else if (changerOutputObject != null)
        {
            obj = changerOutputObject;
            objPosition = "output";
            return true;
        }else
        {
            obj = null;
            objPosition = null;
            return false;
        }
    }
}
