/*
 * Tests the recipe book that Lab.Start draws for each game, and the cake that book lets the Caker
 * make. One test starts twelve games and checks the draw itself: items coded 0 to 11, four lists
 * of three, the first four recipes, and that item types and cake positions vary between games. The
 * other two place instantiated items on the four cake tables, open the Caker and press its start
 * button. They then read what is left behind: a cake at CakePlace, or hints on the Computer.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class BookTests : Play
{
    /// <summary>
    /// Single throws unless exactly one item passes CheckIngredient for that slot. Each call
    /// therefore also checks that the list holds exactly one cake ingredient.
    /// </summary>
    int CodeAt(IEnumerable<CarringObject> items, int slot) => items.Select(o => o.ObjectCode).Single(c => Book.cakeRecipe.CheckIngredient(c, slot));

    [Fact]
    public void EachGameDrawsTypesCodesRecipesAndACakeOfOneIngredientOfEachType()
    {
        var games = new List<(string types, int[] cake)>();
        for (int game = 0; game < 12; game++)
        {
            Lab.Start();
            var items = Book.objects.Select(o => o.GetComponent<CarringObject>()).ToList();
            Assert.Equal(Enumerable.Range(0, 12), items.Select(o => o.ObjectCode));
            var lists = new[] { Book.baseObjects, Book.mixObjects, Book.separateObjects, Book.changeObjects };
            Assert.All(lists, list => Assert.Equal(3, list.Count));
            Assert.Equal(new[] { Book.mixObjects[0].ObjectCode, Book.mixObjects[1].ObjectCode, Book.mixObjects[2].ObjectCode, Book.baseObjects[0].ObjectCode },
                Book.recipes.Take(4).Select(r => r.GetResult()));
            // Slot n of the cake is read from list n (base, mix, separate, change) as the
            // position, 0 to 2, of its one accepted item, for example {1, 0, 2, 2}.
            int[] cake = lists.Select((list, slot) => list.IndexOf(list.Single(o => Book.cakeRecipe.CheckIngredient(o.ObjectCode, slot)))).ToArray();
            games.Add((string.Concat(items.Select(o => (int)o.GetObjectType())), cake));
        }
        Assert.True(games.Select(g => g.types).Distinct().Count() > 1);
        // For each of the mix, separate and change lists, at least one of the twelve games must
        // place the cake ingredient at a different position than in the base list.
        for (int list = 1; list < 4; list++)
            Assert.Contains(games, g => g.cake[list] != g.cake[0]);
    }

    CarringObject[] PutOnCakeTables(int[] codes, ObjectState[] states)
    {
        var items = new CarringObject[4];
        for (int i = 0; i < 4; i++)
        {
            items[i] = Object.Instantiate(Book.objects[codes[i]]).GetComponent<CarringObject>();
            items[i].ObjectChange(states[i]);
            Get<CakeTable>("CakeTable" + (i + 1)).PutObjectAtCakeTable(items[i]);
        }
        return items;
    }

    int[] RecipeCodes() => new[] { Book.baseObjects, Book.mixObjects, Book.separateObjects, Book.changeObjects }.Select((list, slot) => CodeAt(list, slot)).ToArray();

    [Fact]
    public void TheRightItemsInTheRightStatesGiveACakeAtTheCaker()
    {
        // For each slot, exactly one of the three states passes CheckIngredientState; Single fails
        // otherwise.
        ObjectState[] states = Enumerable.Range(0, 4).Select(slot => new[] { ObjectState.normal, ObjectState.freze, ObjectState.hot }.Single(s => Book.cakeRecipe.CheckIngredientState(s, slot))).ToArray();
        PutOnCakeTables(RecipeCodes(), states);
        Open("Caker");
        Do("click CakerStart", "wait 0.02");
        Transform cake = Engine.Scene.Single(o => o.name == "Cake(Clone)").transform;
        Assert.Equal(Get<Transform>("CakePlace").position, cake.position);
        Assert.Null(cake.parent);
        Assert.Empty(Get<Computer>("Computer").GetHelps());
        // The Caker must take all four ingredients, so no table still holds an item.
        Assert.Equal(0, Enumerable.Range(1, 4).Count(i => Get<CakeTable>("CakeTable" + i).cakeTableObject != null));
    }

    [Fact]
    public void EachTablesStateHintFollowsItsOwnSlotOfTheRecipe()
    {
        int[] codes = RecipeCodes();
        ObjectState[] states = { ObjectState.normal, ObjectState.freze, ObjectState.hot, ObjectState.freze };
        // The game's ingredients with states that differ between slots; table 1 holds a wrong item.
        Book.cakeRecipe = new CakeRecipe(codes[0], states[0], codes[1], states[1], codes[2], states[2], codes[3], states[3]);
        PutOnCakeTables(new[] { codes[1], codes[1], codes[2], codes[3] }, states);
        Open("Caker");
        Do("click CakerStart");
        List<CompString> hints = Get<Computer>("Computer").GetHelps();
        Assert.Equal(8, hints.Count);
        Assert.All(new[] { 1, 3, 5, 7 }, i => Assert.Contains("положительный", hints[i].GetString()));
    }
}
