/*
 * Drives each station through the host's commands in a new game per test, then checks what the
 * worker carries, what each station holds, and which buttons the look output lists. Items reach
 * stations through Take, which picks a shelf slot by code, or Bring, which also places the item
 * with a station button. Expected codes come from the RecipesBook lists, so the tests follow
 * whatever recipes the book holds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class StationTests : Play
{
    int Base(int i) => Book.baseObjects[i].ObjectCode;

    [Fact]
    public void TheShelfGivesTakesAndSwapsItems()
    {
        Shelvs shelf = Get<Shelvs>("Shelf");
        Open("Shelf");
        // With empty hands, clicking a slot picks up its item; slot 0 holds code 0, which the
        // hands button then shows as the Flour sprite.
        Do("click Shelf0");
        Assert.Equal(0, Carried.ObjectCode);
        Assert.DoesNotContain("button Shelf0 ", Look());
        Assert.Contains("button ShelfHands at (1090, 640) sprite Flour", Look());

        // Clicking a filled slot while carrying swaps the two items: code 0 goes back into slot 0
        // and slot 5's item goes to the hands.
        Do("click Shelf5");
        Assert.Equal(5, Carried.ObjectCode);
        Assert.Equal(0, shelf.objectsOnShelvs[0].ObjectCode);
        Assert.Null(shelf.objectsOnShelvs[5]);

        // The hands button puts the carried item into the first free slot, which is slot 5, the
        // one just emptied.
        Do("click ShelfHands");
        Assert.Null(Carried);
        Assert.Equal(5, shelf.objectsOnShelvs[5].ObjectCode);
        Assert.DoesNotContain("ShelfHands", Look());

        // A swap with a full shelf keeps the carried item.
        Do("click Shelf0");
        // These five items go straight into the free slots, including slot 0 that was just
        // emptied, so the next click has no room for the carried item.
        for (int i = 0; i < 5; i++)
            shelf.PutObjectOnShelv(Object.Instantiate(Book.objects[i]).GetComponent<CarringObject>());
        Do("click Shelf1");
        Assert.Equal(0, Carried.ObjectCode);
        Assert.Equal(1, shelf.objectsOnShelvs[1].ObjectCode);
    }

    [Fact]
    public void TheFridgeFreezesAndGivesBack()
    {
        Take(3);
        CarringObject item = Carried;
        Open("Fridge");
        // FridgeStart freezes at once with no wait, and the renderer takes the frost colour.
        Do("click FridgeHands", "click FridgeStart");
        Assert.Equal(ObjectState.freze, item.GetObjectState());
        Assert.Equal(new Color(0.6f, 0.8f, 1), item.GetComponent<Renderer>().material.color);
        Assert.Contains("button FridgeItem at (1235, 840) sprite Egg status frost", Look());

        Do("click FridgeItem");
        Assert.Equal(item, Carried);
        // Once the item is taken back, the fridge is empty and the start button is no longer
        // offered.
        Assert.DoesNotContain("FridgeStart", Look());
    }

    [Fact]
    public void TheStoveHeatsAndHeatingAFrozenItemMakesItNormal()
    {
        Take(3);
        Open("Fridge");
        // The egg is frozen first so that the stove's first heat can be seen to turn frozen into
        // normal.
        Do("click FridgeHands", "click FridgeStart", "click FridgeItem", "click FridgeClose");
        CarringObject item = Carried;
        // The shared material keeps the original colour, which the renderer's own material should
        // show again after heating.
        Color normal = item.GetComponent<Renderer>().sharedMaterials[0].color;
        Open("Stove");
        Do("click StoveHands", "click StoveStart");
        Assert.Equal(ObjectState.normal, item.GetObjectState());
        Assert.Equal(normal, item.GetComponent<Renderer>().material.color);
        Assert.Contains("button StoveItem at (1235, 840) sprite Egg status -", Look());

        // A second heat acts on a normal item and makes it hot.
        Do("click StoveStart");
        Assert.Equal(ObjectState.hot, item.GetObjectState());
        Assert.Equal(new Color(1, 0.4f, 0.2f), item.GetComponent<Renderer>().material.color);
        Assert.Contains("sprite Egg status heat", Look());

        Do("click StoveItem");
        Assert.Equal(item, Carried);
        Assert.DoesNotContain("StoveStart", Look());
    }

    [Fact]
    public void TheMixingTableMixesTwoItemsByTheRecipeAndNothingElse()
    {
        MixingTable table = Get<MixingTable>("MixingTable");
        // Base(0) and the first separate object are not a recipe pair, so TableStart gives no
        // central object.
        Bring(Base(0), "MixingTable", "TableHands", "TableClose");
        Bring(Book.separateObjects[0].ObjectCode, "MixingTable", "TableHands", "TableClose");
        Open("MixingTable");
        Do("click TableStart");
        Assert.Null(table.centralObject);
        // TableRight hands back the right-hand item, which is returned to the shelf so that
        // Base(1) can take its place; Base(0) with Base(1) mixes into mixObjects[0] and empties
        // both sides.
        Do("click TableRight", "click TableClose");
        Open("Shelf");
        Do("click ShelfHands", "click ShelfClose");
        Bring(Base(1), "MixingTable", "TableHands", "TableClose");
        Open("MixingTable");
        Do("click TableStart");
        Assert.Equal(Book.mixObjects[0].ObjectCode, table.centralObject.ObjectCode);
        Assert.Null(table.leftObject);
        Assert.Null(table.rightObject);
        Assert.Contains("button TableCentre", Look());
        Assert.DoesNotContain("TableStart", Look());
    }

    [Fact]
    public void TheSeparatingTableGivesAnItemsTwoParts()
    {
        MixingTable table = Get<MixingTable>("SeparatingTable");
        Bring(Base(0), "SeparatingTable", "TableHands", "TableClose");
        Take(Base(1));
        Open("SeparatingTable");
        // The table already holds one item, so it refuses the second one and Base(1) stays
        // carried.
        Do("click TableHands");
        Assert.Equal(Base(1), Carried.ObjectCode);
        Do("click TableStart");
        // The two parts are the income ingredients of the recipe whose result is Base(0), put on
        // the left and right in that order.
        int[] parts = Book.recipes.First(r => r.GetResult() == Base(0)).GetIncomeIngredients();
        Assert.Equal(parts[0], table.leftObject.ObjectCode);
        Assert.Equal(parts[1], table.rightObject.ObjectCode);
        Assert.Null(table.centralObject);
    }

    [Fact]
    public void TheChangerChangesAnItemAndChangesItBack()
    {
        Changer changer = Get<Changer>("Changer");
        Take(Base(2));
        Open("Changer");
        Do("click ChangerHands");
        Assert.Contains("button ChangerStart", Look());
        // ChangerInput hands the item back; with the input empty, the start button goes away.
        Do("click ChangerInput");
        Assert.DoesNotContain("ChangerStart", Look());

        Do("click ChangerHands", "click ChangerStart");
        // Base(2) changes into changeObjects[2], and feeding that output back in changes it back
        // into Base(2).
        Assert.Equal(Book.changeObjects[2].ObjectCode, changer.changerOutputObject.ObjectCode);
        Assert.Null(changer.changerInputObject);
        Do("click ChangerOutput", "click ChangerHands", "click ChangerStart");
        Assert.Equal(Base(2), changer.changerOutputObject.ObjectCode);
    }

    [Fact]
    public void EachCakeTableHoldsOneItem()
    {
        Bring(0, "CakeTable1", "CakeTableHands", "CakeTableClose");
        Take(1);
        Open("CakeTable1");
        // Table 1 already holds code 0, so code 1 stays in the hands until table 2 takes it.
        Do("click CakeTableHands", "click CakeTableClose");
        Assert.Equal(0, Get<CakeTable>("CakeTable1").cakeTableObject.ObjectCode);
        Assert.Equal(1, Carried.ObjectCode);

        Open("CakeTable2");
        Do("click CakeTableHands");
        Assert.Equal(1, Get<CakeTable>("CakeTable2").cakeTableObject.ObjectCode);
        Assert.Contains("button CakeTableItem at (1235, 840) sprite Sugar", Look());
        Do("click CakeTableItem");
        Assert.Equal(1, Carried.ObjectCode);
        Assert.Null(Get<CakeTable>("CakeTable2").cakeTableObject);
    }

    [Fact]
    public void AWrongCakeUsesTheItemsUpLightsTheTablesAndSendsEightHints()
    {
        CakeTable[] tables = Enumerable.Range(1, 4).Select(i => Get<CakeTable>("CakeTable" + i)).ToArray();
        // Codes 0 to 3 go to tables 1 to 4, so table i holds code i, still normal.
        for (int i = 0; i < 4; i++)
            Bring(i, "CakeTable" + (i + 1), "CakeTableHands", "CakeTableClose");
        CarringObject[] items = tables.Select(t => t.cakeTableObject).ToArray();
        // The hint and colour checks only run when these four normal items are not the book's
        // cake.
        bool wholeCake = Book.cakeRecipe.CheckCakeRecipe(0, ObjectState.normal, 1, ObjectState.normal, 2, ObjectState.normal, 3, ObjectState.normal);
        Open("Caker");
        // The short wait lets Unity destroy the used items; its overloaded == reports destroyed
        // objects as null, hence item == null rather than Assert.Null.
        Do("click CakerStart", "wait 0.02");
        Assert.All(items, item => Assert.True(item == null));
        Assert.All(tables, table => Assert.True(table.cakeTableObject == null));
        Assert.DoesNotContain("CakerStart", Look());
        if (!wholeCake)
        {
            Assert.Equal(8, Get<Computer>("Computer").GetHelps().Count);
            for (int i = 0; i < 4; i++)
                Assert.Equal(Book.cakeRecipe.CheckIngredient(i, i) ? new Color(0, 1, 0) : new Color(1, 0, 0), tables[i].GetComponentsInChildren<Renderer>()[2].materials[1].color);
        }
    }

    [Fact]
    public void TheTrashBinThrowsTheCarriedItemAway()
    {
        Take(4);
        CarringObject item = Carried;
        Open("Trashbin");
        // The wait lets the thrown item be destroyed, and Unity's == then reports it as null.
        Do("click TrashHands", "wait 0.02");
        Assert.Null(Carried);
        Assert.True(item == null);
        Assert.DoesNotContain("TrashHands", Look());
    }
}
