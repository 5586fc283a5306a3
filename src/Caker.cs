/*
 * Turns the four ingredients on four cake tables into a cake when the recipe book's cake recipe
 * accepts their codes and states, and otherwise produces feedback. MakeCake reads all four tables
 * without null checks, so CheckTableObject must report every table filled before it is called. On
 * either outcome the four ingredients are destroyed and the tables are cleared. On failure
 * GenerateHelp rebuilds the helps list and lights each table by whether its ingredient matched,
 * and that list is then appended to the computer's log. GetAllHelps hands out the same list, which
 * the next MakeCake clears.
 */
using System.Collections.Generic;
using UnityEngine;

public class Caker : InteractableObject
{
    [SerializeField] private Transform cakerPoint;

    [SerializeField] private CakeTable table1;
    [SerializeField] private CakeTable table2;
    [SerializeField] private CakeTable table3;
    [SerializeField] private CakeTable table4;

    [SerializeField] private RecipesBook book;

    [SerializeField] private GameObject cake;

    [SerializeField] private Computer computer;

    /// <summary>
    /// Rebuilt on each failed attempt and returned by reference from GetAllHelps.
    /// Computer.AddNewHelp wraps each string in a new CompString, so the computer's log keeps its
    /// entries after this list is cleared.
    /// </summary>
    private List<string> helps = new List<string>();

    /// <summary>
    /// Passed to each table's ChangeLight by GenerateHelp: the first for a matching ingredient, the
    /// second for a mismatch.
    /// </summary>
    [SerializeField] private Color sucsessLight;
    [SerializeField] private Color failLight;

    public List<string> GetAllHelps()
    {
        return helps;
    }


    public bool CheckTableObject()
    {
        // True only when all four tables hold an object; one empty table is enough to make it
        // false.
        if (table1.cakeTableObject != null && table2.cakeTableObject != null && table3.cakeTableObject != null && table4.cakeTableObject != null)
        {
            return true;
        }
        else return false;
    }

    public void MakeCake()
    {
        // Cleared first so that a successful attempt leaves no stale hints from an earlier
        // failure.
        helps.Clear();

        // Codes and states are passed to CheckCakeRecipe by position, table1 first, so swapping
        // two tables' ingredients changes the outcome.
        int object1code = table1.cakeTableObject.ObjectCode;
        ObjectState object1state = table1.cakeTableObject.GetObjectState();

        int object2code = table2.cakeTableObject.ObjectCode;
        ObjectState object2state = table2.cakeTableObject.GetObjectState();

        int object3code = table3.cakeTableObject.ObjectCode;
        ObjectState object3state = table3.cakeTableObject.GetObjectState();

        int object4code = table4.cakeTableObject.ObjectCode;
        ObjectState object4state = table4.cakeTableObject.GetObjectState();


        if (book.cakeRecipe.CheckCakeRecipe(object1code, object1state, object2code, object2state, object3code, object3state, object4code, object4state))
        {
            Destroy(table1.cakeTableObject.gameObject);
            Destroy(table2.cakeTableObject.gameObject);
            Destroy(table3.cakeTableObject.gameObject);
            Destroy(table4.cakeTableObject.gameObject);
            // The cake is instantiated as a child of cakerPoint. PutAtPosition then moves it onto
            // that point and unparents it, so it stands free at the caker.
            GameObject newCake = Instantiate(cake, cakerPoint);
            newCake.GetComponent<CarringObject>().PutAtPosition(cakerPoint);
        }
        else
        {
            
            // GenerateHelp below still reads these objects. This works because Unity carries out
            // Destroy only at the end of the current frame.
            Destroy(table1.cakeTableObject.gameObject);
            Destroy(table2.cakeTableObject.gameObject);
            Destroy(table3.cakeTableObject.gameObject);
            Destroy(table4.cakeTableObject.gameObject);

            Debug.Log("Не правильно");

            GenerateHelp();
            computer.AddNewHelp(helps);
        }
        // The tables are emptied now, so the menu's refresh sees them empty this frame.
        table1.TakeObjectFromCakeTable();
        table2.TakeObjectFromCakeTable();
        table3.TakeObjectFromCakeTable();
        table4.TakeObjectFromCakeTable();
    }

    /// <summary>
    /// For table slots 0 to 3 in order, adds two lines each: one from the ingredient check and one
    /// from the state check. A failure therefore always yields eight lines. The table light follows
    /// only the ingredient check. For example, the right ingredient in the wrong state on table 2
    /// gives a success light, a positive ingredient line and a negative state line.
    /// </summary>
    private void GenerateHelp()
    {
        if (book.cakeRecipe.CheckIngredient(table1.cakeTableObject.ObjectCode, 0))
        {
            Debug.Log("Первый приавльный");

            string help = "Элемент с первого стола - " + table1.cakeTableObject.objectName + " дает положительный отклик.";
            helps.Add(help);

            table1.ChangeLight(sucsessLight);
        }
        else
        {
            string help = "Элемент с первого стола - " + table1.cakeTableObject.objectName + " дает отрицательный отклик.";
            helps.Add(help);

            table1.ChangeLight(failLight);
        }

        // Each table's state is checked against its own slot, as its ingredient is.
        if (book.cakeRecipe.CheckIngredientState(table1.cakeTableObject.GetObjectState(), 0))
        {
            string stateHelp = table1.cakeTableObject.GetObjectStateName() + " элемент с первого стола дает положительный отклик.";
            helps.Add(stateHelp);
        }
        else
        {
            string stateHelp = table1.cakeTableObject.GetObjectStateName() + " элемент с первого стола дает отрицательный отклик.";
            helps.Add(stateHelp);
        }

        if (book.cakeRecipe.CheckIngredient(table2.cakeTableObject.ObjectCode, 1))
        {
            Debug.Log("Второй приавльный");

            string help = "Элемент со второго стола - " + table2.cakeTableObject.objectName + " дает положительный отклик.";
            helps.Add(help);

            table2.ChangeLight(sucsessLight);
        }
        else
        {
            string help = "Элемент со второго стола - " + table2.cakeTableObject.objectName + " дает отрицательный отклик.";
            helps.Add(help);

            table2.ChangeLight(failLight);
        }

        if (book.cakeRecipe.CheckIngredientState(table2.cakeTableObject.GetObjectState(), 1))
        {
            string stateHelp = table2.cakeTableObject.GetObjectStateName() + " элемент со второго стола дает положительный отклик.";
            helps.Add(stateHelp);
        }
        else
        {
            string stateHelp = table2.cakeTableObject.GetObjectStateName() + " элемент со второго стола дает отрицательный отклик.";
            helps.Add(stateHelp);
        }

        if (book.cakeRecipe.CheckIngredient(table3.cakeTableObject.ObjectCode, 2))
        {
            Debug.Log("Третий приавльный");

            string help = "Элемент с третьего стола - " + table3.cakeTableObject.objectName + " дает положительный отклик.";
            helps.Add(help);

            table3.ChangeLight(sucsessLight);
        }
        else
        {
            string help = "Элемент с третьего стола - " + table3.cakeTableObject.objectName + " дает отрицательный отклик.";
            helps.Add(help);

            table3.ChangeLight(failLight);
        }

        if (book.cakeRecipe.CheckIngredientState(table3.cakeTableObject.GetObjectState(), 2))
        {
            string stateHelp = table3.cakeTableObject.GetObjectStateName() + " элемент с третьего стола дает положительный отклик.";
            helps.Add(stateHelp);
        }
        else
        {
            string stateHelp = table3.cakeTableObject.GetObjectStateName() + " элемент с третьего стола дает отрицательный отклик.";
            helps.Add(stateHelp);
        }

        if (book.cakeRecipe.CheckIngredient(table4.cakeTableObject.ObjectCode, 3))
        {
            Debug.Log("Четвертый приавльный");
            string help = "Элемент с четвортого стола - " + table4.cakeTableObject.objectName + " дает положительный отклик.";
            helps.Add(help);

            table4.ChangeLight(sucsessLight);

        }
        else
        {
            string help = "Элемент с четвортого стола - " + table4.cakeTableObject.objectName + " дает отрицательный отклик.";
            helps.Add(help);

            table4.ChangeLight(failLight);
        }

        if (book.cakeRecipe.CheckIngredientState(table4.cakeTableObject.GetObjectState(), 3))
        {
            string stateHelp = table4.cakeTableObject.GetObjectStateName() + " элемент с четвертого стола дает положительный отклик.";
            helps.Add(stateHelp);
        }
        else
        {
            string stateHelp = table4.cakeTableObject.GetObjectStateName() + " элемент с четвертого стола дает отрицательный отклик.";
            helps.Add(stateHelp);
        }
    }
}
