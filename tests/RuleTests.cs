/*
 * Checks game rules directly on components built without a running scene: how items change state
 * and colour, how a cake recipe matches slots, how the computer deletes hints, and how a shelf
 * fills slots. Each test builds its own objects from a freshly reloaded engine, and Item gives
 * every item a grey material plus the frost and heat colours, so tests can compare renderer
 * colours against known values.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Rules that need no scene, on objects made through the stand-in's lifecycle.
/// </summary>
public class RuleTests
{
    static readonly Color grey = new Color(0.5f, 0.5f, 0.5f), frost = new Color(0.6f, 0.8f, 1), heat = new Color(1, 0.4f, 0.2f);

    /// <summary>
    /// xUnit creates a new instance for each test, so this reload runs before every test and no
    /// object or static state carries over.
    /// </summary>
    public RuleTests() => Engine.Reload(typeof(InputManager).Assembly, typeof(Engine).Assembly);

    /// <summary>
    /// Sets freezeColor and hotColor by field name, giving each item the same known frost and heat
    /// colours.
    /// </summary>
    static CarringObject Item(int code)
    {
        var o = new GameObject("item");
        o.AddComponent<Renderer>().sharedMaterials = new[] { new Material { color = grey } };
        var item = o.AddComponent<CarringObject>();
        item.ObjectCode = code;
        Lab.Set(item, "freezeColor", frost, "hotColor", heat);
        return item;
    }

    [Fact]
    public void FreezingAHotItemMakesItNormalAndRepeatsDoNothing()
    {
        // The second item comes from the same setup; its check at the end shows that recolouring
        // one item leaves another item's material grey.
        CarringObject item = Item(0), other = Item(0);
        item.ObjectChange(ObjectState.hot);
        item.ObjectChange(ObjectState.hot);
        Assert.Equal(ObjectState.hot, item.GetObjectState());
        // Freezing a hot item cancels the heat: the state returns to normal and the colour to
        // grey, not frost.
        item.ObjectChange(ObjectState.freze);
        Assert.Equal(ObjectState.normal, item.GetObjectState());
        Assert.Equal(grey, item.GetComponent<Renderer>().material.color);
        // From normal, the first freeze gives freze; the second is a repeat and leaves the state
        // and the frost colour as they are.
        item.ObjectChange(ObjectState.freze);
        item.ObjectChange(ObjectState.freze);
        Assert.Equal(ObjectState.freze, item.GetObjectState());
        Assert.Equal(frost, item.GetComponent<Renderer>().material.color);
        Assert.Equal(grey, other.GetComponent<Renderer>().material.color);
    }

    [Fact]
    public void ACakeRecipeChecksEachSlotsCodeAndState()
    {
        var recipe = new CakeRecipe(1, ObjectState.normal, 2, ObjectState.freze, 3, ObjectState.hot, 4, ObjectState.normal);
        Assert.True(recipe.CheckCakeRecipe(1, ObjectState.normal, 2, ObjectState.freze, 3, ObjectState.hot, 4, ObjectState.normal));
        Assert.False(recipe.CheckCakeRecipe(1, ObjectState.normal, 2, ObjectState.freze, 3, ObjectState.normal, 4, ObjectState.normal));
        // Swapping codes 2 and 3 between the second and third slots fails, so matching depends on
        // position; the index arguments below count slots from zero, so code 3 belongs at index 2.
        Assert.False(recipe.CheckCakeRecipe(1, ObjectState.normal, 3, ObjectState.freze, 2, ObjectState.hot, 4, ObjectState.normal));
        Assert.True(recipe.CheckIngredient(3, 2));
        Assert.False(recipe.CheckIngredient(3, 1));
        Assert.True(recipe.CheckIngredientState(ObjectState.hot, 2));
        Assert.False(recipe.CheckIngredientState(ObjectState.hot, 1));
    }

    [Fact]
    public void DeletingAHintTakesAnUndeletedOneAndNothingOnceAllAre()
    {
        var computer = new GameObject("computer").AddComponent<Computer>();
        computer.AddNewHelp(new List<string> { "a", "b", "c" });
        // Four deletions over three hints give deleted counts of 1, 2, 3 and 3; the fourth finds
        // no undeleted hint and changes nothing.
        for (int i = 1; i <= 4; i++)
        {
            computer.DeleteRandomHelp();
            Assert.Equal(System.Math.Min(i, 3), computer.GetHelps().Count(h => h.IsDelete()));
        }
        Assert.All(computer.GetHelps(), h => Assert.Equal("Строка удалена", h.GetString()));
    }

    [Fact]
    public void AShelfFillsItsFirstFreeSlotRefusesWhenFullAndCountsByCode()
    {
        var shelf = new GameObject("shelf").AddComponent<Shelvs>();
        // Sixteen place transforms, set by field name, give the shelf sixteen slots.
        Lab.Set(shelf, "pointsForItems", Enumerable.Range(0, 16).Select(i => new GameObject("place").transform).ToArray());
        // Codes cycle 0, 1, 2, so code 0 lands in slots 0, 3, 6, 9, 12 and 15, which makes the
        // count of six.
        for (int i = 0; i < 16; i++)
            Assert.True(shelf.PutObjectOnShelv(Item(i % 3)));
        Assert.False(shelf.PutObjectOnShelv(Item(0)));
        Assert.Equal(6, shelf.NomerOfIngredientsOfType(0));

        // The second take finds slot 3 already empty, so the count drops only from 6 to 5.
        shelf.TakeObjectfromShelv(3);
        shelf.TakeObjectfromShelv(3);
        Assert.Equal(5, shelf.NomerOfIngredientsOfType(0));
        // The new item goes into slot 3, the first free one, and the shelf is full again.
        Assert.True(shelf.PutObjectOnShelv(Item(2)));
        Assert.Equal(2, shelf.objectsOnShelvs[3].ObjectCode);
        Assert.False(shelf.PutObjectOnShelv(Item(2)));
    }
}
