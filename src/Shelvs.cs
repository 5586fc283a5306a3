/*
 * Stores up to 16 objects in fixed slots. Each slot has a matching sprite in onShelvesImages and
 * an anchor in pointsForItems. Putting an object fills the lowest empty slot, and taking one
 * clears both the object and its sprite. NomerOfIngredientsOfType gives CargoRocket the per-code
 * counts it uses for restocking.
 */
using UnityEngine;
using UnityEngine.UI;

public class Shelvs : InteractableObject
{
    public CarringObject[] objectsOnShelvs = new CarringObject[16];

    public Sprite[] onShelvesImages = new Sprite[16];

    [SerializeField] private Transform[] pointsForItems = new Transform[16];

    /// <summary>
    /// Number of occupied slots. It lets a full shelf refuse an object before any scan.
    /// </summary>
    private int countOfObjectsOnShelv;

    public bool PutObjectOnShelv(CarringObject obj)
    {
        if(countOfObjectsOnShelv < objectsOnShelvs.Length)
        {
            for(int i = 0; i < objectsOnShelvs.Length; i++)
            {
                if (objectsOnShelvs[i] == null)
                {
                   objectsOnShelvs[i] = obj;
                    obj.PutAtPosition(pointsForItems[i]);
                    onShelvesImages[i] = obj.GetObjectImage();
                    countOfObjectsOnShelv++;
                    break;
                }
            }
            return true;
        }
        else
        {
            Debug.Log("No place!");
            return false;
        }
    }

    public void TakeObjectfromShelv(int objectNomber)
    {
        if (objectsOnShelvs[objectNomber] != null)
        {
            objectsOnShelvs[objectNomber] = null;
            onShelvesImages[objectNomber]  = null;
            countOfObjectsOnShelv--;
        }
    }

    override public void TakeObjectFrom(string str)
    {
        // The key is the slot index written as a decimal string by ChekIngerdientsInObject.
        // Convert.ToInt32 throws on non-numeric text, and an already empty slot is left as it is.
        int objectNomber = System.Convert.ToInt32(str);
        TakeObjectfromShelv(objectNomber);
    }

    override public bool ChekIngerdientsInObject(out CarringObject obj, out string objPosition)
    {
        bool hasObject = false;
        obj = null;
        objPosition = null;
        // Reports the lowest occupied slot.
        for (int i = 0; i < objectsOnShelvs.Length; i++)
        {
            if (objectsOnShelvs[i] != null)
            {
                obj = objectsOnShelvs[i];
                objPosition = i.ToString();
                hasObject = true;
                break; 
            }
        }
        if (!hasObject)
        {
            obj = null;
            objPosition = null;
        }
        return hasObject;
    }

    /// <summary>
    /// Counts the objects in all 16 slots whose ObjectCode equals objCode, skipping empty slots.
    /// </summary>
    public int NomerOfIngredientsOfType(int objCode)
    {
        int nomer = 0;
        foreach(CarringObject ohj in objectsOnShelvs)
        {
            if (ohj != null)
            {
                if (ohj.ObjectCode == objCode)
                    nomer++;
            }
        }
        return nomer;
    }
}
