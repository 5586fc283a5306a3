/*
 * Gives each item in the serialized list a type drawn at random without reuse, sorts the items
 * into per-type lists and numbers them, then builds the recipe tables from those lists. Awake does
 * this in order: it types and sorts the items, gives each a code equal to its position, then fills
 * the recipes, which read those codes. Recipe, ChangeSheme and CakeRecipe store only item codes
 * and compare codes passed to them. The static list lets UpdateObjectType turn a code back into a
 * type from anywhere once Awake has run.
 */
using System.Collections.Generic;
using UnityEngine;

public class RecipesBook : MonoBehaviour
{
    [SerializeField]
    public List<GameObject> objects = new List<GameObject>();

    /// <summary>
    /// Shared by every instance; codes are positions in this list, so UpdateObjectType indexes it
    /// directly.
    /// </summary>
    private static List<CarringObject> carringObjects = new List<CarringObject>();
    /// <summary>
    /// Filled by InitialiseObjects according to each item's drawn type; the recipe builders index
    /// these lists at positions 0 to 2, so each needs at least three items.
    /// </summary>
    public List<CarringObject> baseObjects = new List<CarringObject>();
    public List<CarringObject> mixObjects = new List<CarringObject>();
    public List<CarringObject> separateObjects = new List<CarringObject>();
    public List<CarringObject> changeObjects = new List<CarringObject>();


    public List<Recipe> recipes = new List<Recipe>();
    public List<ChangeSheme> changeShemes = new List<ChangeSheme>();
    public CakeRecipe cakeRecipe;

    /// <summary>
    /// Used up during Awake, one entry per item, so it must hold at least as many entries as the
    /// objects list.
    /// </summary>
    [SerializeField]
    private List<ObjectType> availableTypes = new List<ObjectType>();

    /// <summary>
    /// The code is an index here, so a code outside the list throws.
    /// </summary>
    public static ObjectType UpdateObjectType(int objectCode)
    {
        return carringObjects[objectCode].GetObjectType();
    }

    private void FillRecipesBooks()
    {
        //Mix recipe
        recipes.Add(SimpleCreateMixRecipe(0, 1, 0));
        // Example: (0, 2, 1) turns the first and third base items into the second mixed item.
        recipes.Add(SimpleCreateMixRecipe(0, 2, 1));
        recipes.Add(SimpleCreateMixRecipe(1, 2, 2));

        //Separate recipe
        recipes.Add(SimpleCreateSeparateRecipe(0, 1, 0));
        // A separate recipe takes a separated item and a base item and gives a base item; (1, 2,
        // 1) uses the second separated item and the third base item.
        recipes.Add(SimpleCreateSeparateRecipe(1, 2, 1));
        recipes.Add(SimpleCreateSeparateRecipe(2, 0, 2));

        // The true entries map base item i to change item i, and the false entries map it back, so
        // each pair forms a round trip.
        changeShemes.Add(SimpleCreateChangeSheme(0, 0, true));
        changeShemes.Add(SimpleCreateChangeSheme(1, 1, true));
        changeShemes.Add(SimpleCreateChangeSheme(2, 2, true));
        changeShemes.Add(SimpleCreateChangeSheme(0, 0, false));
        changeShemes.Add(SimpleCreateChangeSheme(1, 1, false));
        changeShemes.Add(SimpleCreateChangeSheme(2, 2, false));

        //Cake recipe
        cakeRecipe = CreateCakeRecipe();
    }

    private CakeRecipe CreateCakeRecipe()
    {
        // One random index is drawn for each list.
        int baseInd = Random.Range(0, baseObjects.Count);
        // The integer Random.Range excludes its upper bound, so each index is a valid position; an
        // empty list gives 0 and the lookup below throws.
        int mixInd = Random.Range(0, mixObjects.Count);
        int separateInd = Random.Range(0, separateObjects.Count);
        int changeInd = Random.Range(0, changeObjects.Count);

        ObjectState[] cakeState = new ObjectState[4];

        for (int i = 0; i < cakeState.Length; i++)
        {
            // Draws 0, 1 or 2, giving each of the three states an equal chance.
            int rand = Random.Range(0, 3);
            if (rand == 0) cakeState[i] = ObjectState.normal;
            else if(rand == 1) cakeState[i] = ObjectState.freze;
            else cakeState[i] = ObjectState.hot;
        }

        // The four slots are always in the order base, mixed, separated, changed.
        return new CakeRecipe(baseObjects[baseInd].ObjectCode, cakeState[0], 
            mixObjects[mixInd].ObjectCode, cakeState[1],
            separateObjects[separateInd].ObjectCode, cakeState[2], 
            changeObjects[changeInd].ObjectCode, cakeState[3]);
    }

    private Recipe SimpleCreateMixRecipe(int ing1, int ing2, int res)
    {
        // Both ingredients come from the base list and the result from the mixed list.
        return new Recipe(baseObjects[ing1].ObjectCode, baseObjects[ing2].ObjectCode, mixObjects[res].ObjectCode);
    }

    private Recipe SimpleCreateSeparateRecipe(int ing1, int ing2, int res)
    {
        // The first ingredient is a separated item, the second a base item, and the result a base
        // item.
        return new Recipe(separateObjects[ing1].ObjectCode, baseObjects[ing2].ObjectCode, baseObjects[res].ObjectCode);
    }

    private ChangeSheme SimpleCreateChangeSheme(int ing, int res, bool input)
    {
        // When input is true, a base item becomes a change item; when it is false, a change item
        // becomes a base item.
        if (input) return new ChangeSheme(baseObjects[ing].ObjectCode, changeObjects[res].ObjectCode);
        else return new ChangeSheme(changeObjects[ing].ObjectCode, baseObjects[res].ObjectCode);
    }

    private void InitialiseObjects(CarringObject obj)
    {
        // Drawing from the remaining entries and then removing one gives a distinct draw per item,
        // for as long as the entries have distinct values.
        int rndInd = Random.Range(0, availableTypes.Count);
        obj.SetObjectType(availableTypes[rndInd]);

        availableTypes.Remove(availableTypes[rndInd]);

        // A type outside these four cases puts the item in no list.
        switch (obj.GetObjectType())
        {
            case ObjectType.start:
                baseObjects.Add(obj);
                break;
            case ObjectType.mixed:
                mixObjects.Add(obj);
                break;
            case ObjectType.separated:
                separateObjects.Add(obj);
                break;
            case ObjectType.changed:
                changeObjects.Add(obj);
                break;
        }
    }

    private void Awake()
    {
        // Each item needs a CarringObject component, because InitialiseObjects uses it right away.
        foreach (var go in objects)
        {
            var obj = go.GetComponent<CarringObject>();
            InitialiseObjects(obj);
            carringObjects.Add(obj);
        }

        // The codes must be set before FillRecipesBooks, because it reads ObjectCode; the code
        // matches the list position only while the static list starts out empty.
        for (int i = 0; i < objects.Count; i++)
            carringObjects[i].ObjectCode = i;

        FillRecipesBooks();
    }
}

/// <summary>
/// Holds two ingredient codes and one result code.
/// </summary>
public class Recipe
{
    private int ingredient1;
    private int ingredient2;
    private int result;

    public Recipe(int _1, int _2, int _result)
    {
        ingredient1 = _1;
        ingredient2 = _2;
        result = _result;
    }

    public int[] GetIncomeIngredients()
    {
        // A new array is built on each call, so callers can change it without affecting the
        // recipe.
        int[] inputs = { ingredient1, ingredient2 };
        return inputs;
    }

    public int GetResult()
    {
        return result;
    }
}

/// <summary>
/// A one-way mapping from one item code to another.
/// </summary>
public class ChangeSheme
{
    private int inObject;
    private int outObject;

    public ChangeSheme(int _in, int _out)
    {
        inObject = _in;
        outObject = _out;
    }

    public bool ChekInputObject(int input, out int output)
    {
        if (input == inObject)
        {
            output = outObject;
            return true;
        }
        // 0 is also a valid item code, so callers must go by the returned bool and not by output.
        output = 0;
        return false;
    }
}

/// <summary>
/// The slot order must match CreateCakeRecipe: base, mixed, separated, changed.
/// </summary>
public class CakeRecipe
{
     private int ingredient1;
    private int ingredient2;
    private int ingredient3;
    private int ingredient4;

    private ObjectState ingredient1state;
    private ObjectState ingredient2state;
    private ObjectState ingredient3state;
    private ObjectState ingredient4state;

    public CakeRecipe(int _1, ObjectState _ing1state,int _2, ObjectState _ing2state,int _3, ObjectState _ing3state,int _4, ObjectState _ing4state)
    {
        ingredient1 = _1;
        ingredient2 = _2;
        ingredient3 = _3;
        ingredient4 = _4;
        ingredient1state = _ing1state;
        ingredient2state = _ing2state;
        ingredient3state = _ing3state;
        ingredient4state = _ing4state;
    }

    public bool CheckCakeRecipe(int ing1, ObjectState ing1state,
        int ing2, ObjectState ing2state, 
        int ing3, ObjectState ing3state, 
        int ing4, ObjectState ing4state)
    {
        // All eight values must match in slot order; the same items in another order fail.
        if (ingredient1 == ing1 && ingredient2 == ing2 && ingredient3 == ing3 && ingredient4 == ing4 &&
            ing1state == ingredient1state && ing2state == ingredient2state && ing3state == ingredient3state && ing4state == ingredient4state)
            return true;
        else return false;
    }

    /// <summary>
    /// chekingNomber must be 0 to 3; any other value throws IndexOutOfRangeException.
    /// </summary>
    public bool CheckIngredient(int ingredient, int chekingNomber)
    {
        int[] ingredients = {ingredient1, ingredient2, ingredient3, ingredient4};
        if (ingredient == ingredients[chekingNomber])
            return true;
        else return false;

    }

    public bool CheckIngredientState(ObjectState ingredient, int chekingNomber)
    {
        ObjectState[] ingredientStates = { ingredient1state, ingredient2state, ingredient3state, ingredient4state };
        if (ingredient == ingredientStates[chekingNomber])
            return true;
        else return false;
    }
    
}
