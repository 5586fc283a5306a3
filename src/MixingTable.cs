/*
 * Works as a mixing or a separating table, depending on tableType. A mixing table fills left then
 * right. MixObject finds the first recipe whose two inputs match in either order, puts the result
 * in the central slot and destroys both inputs. A separating table fills only the central slot.
 * SeparateObject finds the first recipe that produces that code and puts both inputs into the left
 * and right slots. The keys "left", "right" and "central" tie ChekIngerdientsInObject to
 * TakeObjectFrom.
 */
using UnityEngine;

public class MixingTable : InteractableObject
{
    public CarringObject leftObject;
    public CarringObject rightObject;
    public CarringObject centralObject;

    [SerializeField] private Transform leftPoint;
    [SerializeField] private Transform rightPoint;
    [SerializeField] private Transform centralPoint;

    [SerializeField] public TableTypes tableType;

    [SerializeField] RecipesBook book;

    public bool PutObjectOnTable(CarringObject obj)
    {
        // On a separating table, placement uses only the central slot, yet SeparateObject later
        // fills left and right.
        switch (tableType)
        {
            case TableTypes.mixing:
                if(leftObject == null)
                {
                    leftObject = obj;
                    obj.PutAtPosition(leftPoint);
                    return true;
                }else if (rightObject == null)
                {
                    rightObject = obj;
                    obj.PutAtPosition(rightPoint);
                    return true;
                }
                Debug.Log("No place");
                return false;
            case TableTypes.separate:
                if (centralObject == null)
                {
                    centralObject = obj;
                    obj.PutAtPosition(centralPoint);
                    return true;
                }
                Debug.Log("No place");
                break;
        }
        return false;
    }

    public void MixObject()
    {
        foreach (Recipe re in book.recipes)
        {
            // Either order matches. A recipe with inputs 4 and 7 accepts left 7 with right 4
            // through the second clause. A recipe with the same code twice needs both objects to
            // have that code.
            if ((leftObject.ObjectCode == re.GetIncomeIngredients()[0] && rightObject.ObjectCode == re.GetIncomeIngredients()[1]) ||
                (leftObject.ObjectCode == re.GetIncomeIngredients()[1] && rightObject.ObjectCode == re.GetIncomeIngredients()[0]))
            {
                // The recipe result is an index into book.objects.
                GameObject obj = Instantiate(book.objects[re.GetResult()]);
                obj.GetComponent<CarringObject>().PutAtPosition(centralPoint);
                centralObject = obj.GetComponent<CarringObject>();

                Destroy(leftObject.gameObject);
                Destroy(rightObject.gameObject);

                TakeObjectFromTable("left");
                TakeObjectFromTable("right");

                break;
            }
        }
    }

    public void SeparateObject()
    {
        foreach (Recipe re in book.recipes)
        {
            // When several recipes produce the same code, the first one listed decides the split.
            if (centralObject.ObjectCode == re.GetResult())
            {
                GameObject obj1 = Instantiate(book.objects[re.GetIncomeIngredients()[0]]);
                obj1.GetComponent<CarringObject>().PutAtPosition(leftPoint);
                leftObject = obj1.GetComponent<CarringObject>();

                GameObject obj2 = Instantiate(book.objects[re.GetIncomeIngredients()[1]]);
                obj2.GetComponent<CarringObject>().PutAtPosition(rightPoint);
                rightObject = obj2.GetComponent<CarringObject>();

                Destroy(centralObject.gameObject);

                TakeObjectFromTable("central");

                break;
            }
        }
    }

    public void TakeObjectFromTable(string objectPositionOnTable)
    {
        switch (objectPositionOnTable)
        {
            case "left":
                leftObject = null;
                break;
            case "right":
                rightObject = null;
                break;
            case "central":
                centralObject = null;
                break;
        }
    }

    override public void TakeObjectFrom(string str)
    {
        TakeObjectFromTable(str);
    }

    override public bool ChekIngerdientsInObject(out CarringObject obj, out string objPosition)
    {
        // Reports left first, then right, then central.
        if (leftObject != null)
        {
            obj = leftObject;
            objPosition = "left";
            return true;
        }
        else if (rightObject != null)
        {
            obj = rightObject;
            objPosition = "right";
            return true;
        }
        else if (centralObject != null)
        {
            obj = centralObject;
            objPosition = "central";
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
