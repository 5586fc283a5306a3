/*
 * Tests of the night cycle with short game lengths set through Settings. They cover items dropped
 * at dusk and then picked up or swapped from the floor, and the hand-over between the worker and
 * the NightOne saboteur with its light and camera changes. They also cover the day counter and
 * clock, hints deleted and ingredients thrown away each night, the rocket restocking the shelf,
 * and the Computer's hint list. Time moves on through WaitFor on GlobalTimer.timeOfDay or through
 * PassNight, and results are read through Look, Get, the carried item and the log.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class NightTests : Play
{
    public NightTests() : base(false)
    {
    }

    /// <summary>
    /// The fixed camera puts a world point at screen x = 500 + 20·x and y = 450 + 20·z, so an item
    /// at (1, 0, −2) is clicked at 520 410. Invariant formatting keeps the decimal point a dot
    /// whatever the culture.
    /// </summary>
    void ClickAt(Component item)
    {
        Vector2 point = Camera.main.WorldToScreenPoint(item.transform.position);
        Do(FormattableString.Invariant($"click {point.x} {point.y}"));
    }

    [Fact]
    public void AnItemOnTheFloorIsPickedUpOrSwappedForTheCarriedOne()
    {
        Settings(5, 0.5f, 0.2f);
        Take(0);
        CarringObject dropped = Carried;
        PassNight();
        // The item carried when night came is left unparented on the floor.
        Assert.Null(dropped.transform.parent);

        // A station clicked on the way to the item is used, and the item is left where it lies.
        ClickAt(dropped);
        Take(1);
        CarringObject other = Carried;
        ClickAt(dropped);
        Do("wait 0.1");
        // A second click on the floor item swaps it for the carried one, which is then left
        // unparented.
        Assert.Equal(dropped, Carried);
        Assert.Null(other.transform.parent);

        Open("Shelf");
        // The shelf takes the carried item and the worker walks away, so the next click on the
        // other item is a plain pick-up.
        Do("click ShelfHands", "click ShelfClose", "click 500 300", "wait 7");
        ClickAt(other);
        Do("wait 7");
        Assert.Equal(other, Carried);
    }

    [Fact]
    public void AtDuskTheWorkerDropsItsItemAndHandsOverAndAtDawnADayIsCounted()
    {
        Settings(2, 0.2f, 0.3f);
        Take(0);
        CarringObject item = Carried;
        Open("Fridge");
        WaitFor(() => GlobalTimer.timeOfDay == TimeOfDay.nightIsComing);
        Do("wait 0.02");
        string dusk = Look();
        Assert.Contains("text HudTime \"0:17\" (0.40, 0.50, 1.00)", dusk);
        Assert.DoesNotContain("FridgeClose", dusk);
        Assert.Null(item.transform.parent);
        // At dusk the open Fridge menu closes and the worker's hands are emptied onto the floor.
        Assert.Null(Carried);

        WaitFor(() => GlobalTimer.timeOfDay == TimeOfDay.night);
        Assert.True(Get<EvilOne>("NightOne").gameObject.activeSelf);
        Assert.False(lab.Worker.gameObject.activeSelf);
        // The worker is hidden near its start point while NightOne is active.
        Assert.True(Vector3.Distance(new Vector3(0, 0, -15), lab.Worker.transform.position) < 0.5f);
        Light light = Get<Light>("Lights");
        // The light must dim to 0.2 or less and the camera must reach (0, 35, −30) during the
        // night.
        WaitFor(() => light.intensity <= 0.2f && Camera.main.transform.position == new Vector3(0, 35, -30));

        WaitFor(() => GlobalTimer.timeOfDay == TimeOfDay.day);
        // One day is counted off from the two set, and the counter turns red.
        Assert.Contains("text HudDays \"1\" (1.00, 0.30, 0.30)", Look());
        Assert.True(lab.Worker.gameObject.activeSelf);
        Assert.False(Get<EvilOne>("NightOne").gameObject.activeSelf);
        // At dawn the light returns to full intensity and its warm colour, and floor clicks walk
        // the worker again.
        WaitFor(() => light.intensity >= 1 && light.color == new Color(1, 1, 0.9f));
        Do("click 500 300", "wait 7");
        Assert.Equal(new Vector3(0, 0, -7.5f), lab.Worker.transform.position);
    }

    [Fact]
    public void TheClockCountsDaysWarnsAtTheThresholdAndStopsAtZero()
    {
        // Each night crosses a whole minute on the clock.
        Settings(4, 0.1f, 1);
        Text time = Get<Text>("HudTime");
        var shown = new List<string>();
        void PassNightWatchingTheClock()
        {
            foreach (TimeOfDay part in new[] { TimeOfDay.night, TimeOfDay.day })
                WaitFor(() => { shown.Add(time.text); return GlobalTimer.timeOfDay == part; }, 90);
        }
        PassNightWatchingTheClock();
        Assert.Contains("text HudDays \"3\" (1.00, 1.00, 1.00)", Look());
        PassNightWatchingTheClock();
        // The day counter is white at 3 and turns red at 2.
        Assert.Contains("text HudDays \"2\" (1.00, 0.30, 0.30)", Look());
        PassNightWatchingTheClock();
        PassNightWatchingTheClock();
        // After the fourth night the clock stops at 0:00 and stays there. The game logs Finita,
        // and the counter reaches 0.
        Assert.Equal("0:00", time.text);
        Do("wait 5");
        Assert.Contains("text HudDays \"0\"", Look());
        Assert.Equal("0:00", time.text);
        Assert.Contains("0:59", shown);
        // Seeing 0:59 shows that the minute rolls over; the clock must never show :60 or a
        // negative value.
        Assert.DoesNotContain(shown, text => text.EndsWith(":60") || text.Contains('-'));
        Assert.Contains("Finita", log.ToString());
    }

    [Fact]
    public void EveryNightTheSaboteurDeletesHintsAndThrowsAwayIngredientsCakeLabFirst()
    {
        // Set to 2 by the Hints slider, two hints are deleted each night.
        Settings(5, 1, 1, "slide Hints 2");
        Computer computer = Get<Computer>("Computer");
        computer.AddNewHelp(new List<string> { "a", "b", "c", "d" });
        Bring(0, "CakeTable1", "CakeTableHands", "CakeTableClose");
        Bring(1, "Changer", "ChangerHands", "ChangerClose");
        CarringObject cakeLabItem = Get<CakeTable>("CakeTable1").cakeTableObject;
        CarringObject changeLabItem = Get<Changer>("Changer").changerInputObject;
        WaitFor(() => changeLabItem == null, 200);
        // By the time the Changer's item is gone, the cake table's item has already gone too.
        Assert.True(cakeLabItem == null);
        PassNight();
        Assert.Equal(2, computer.GetHelps().Count(h => h.IsDelete()));

        Bring(2, "MixingTable", "TableHands", "TableClose");
        CarringObject mixLabItem = Get<MixingTable>("MixingTable").leftObject;
        PassNight();
        Assert.True(mixLabItem == null);
        // The second night takes the mixing table's item and two more hints.
        Assert.Equal(4, computer.GetHelps().Count(h => h.IsDelete()));
    }

    [Fact]
    public void TheRocketTopsTheBaseIngredientsUpWithinItsLoadsEachNight()
    {
        Settings(5, 0.1f, 0.5f);
        CargoRocket rocket = Get<CargoRocket>("Rocket");
        Shelvs shelf = Get<Shelvs>("Shelf");
        WaitFor(() => rocket.GetComponent<ParticleSystem>().isPlaying);
        // The shelf starts with twelve items, so more than twelve means the rocket has unloaded,
        // which happens near RocketUnload.
        WaitFor(() => shelf.objectsOnShelvs.Count(o => o != null) > 12);
        Assert.True(Vector3.Distance(Get<Transform>("RocketUnload").position, rocket.transform.position) < 3);
        PassNight();
        Assert.Equal(Get<Transform>("RocketAppear").position, rocket.transform.position);
        Assert.False(rocket.GetComponent<ParticleSystem>().isPlaying);
        // One of each to start; two of a type at most, four in all.
        Assert.Equal(new[] { 3, 3, 1 }, Book.baseObjects.Select(o => shelf.NomerOfIngredientsOfType(o.ObjectCode)));
    }

    [Fact]
    public void TheRocketBringsNothingOfAStockAboveTheMaximum()
    {
        Lab.Set(Get<CargoRocket>("Rocket"), "maxCvantytyOfBaseIngredients", 0);
        Settings(5, 0.1f, 0.5f);
        PassNight();
        // With the maximum at 0, every stock is above it and the shelf keeps its twelve items.
        Assert.Equal(12, Get<Shelvs>("Shelf").objectsOnShelvs.Count(o => o != null));
    }

    [Fact]
    public void TheComputerShowsHintsNewestFirstAndDeletedOnesInRed()
    {
        Settings(5, 1, 0.5f);
        Computer computer = Get<Computer>("Computer");
        computer.AddNewHelp(Enumerable.Range(0, 8).Select(i => "old " + i).ToList());
        PassNight();
        Open("Computer");
        for (int i = 0; i < 8; i++)
        {
            // Hint0 shows the last entry, so the list runs newest first; deleted entries show the
            // fixed text in red and the others light grey.
            CompString hint = computer.GetHelps()[7 - i];
            Assert.Contains($"text Hint{i} \"{(hint.IsDelete() ? "Строка удалена" : "old " + (7 - i))}\" {(hint.IsDelete() ? Color.red : new Color(0.9f, 0.9f, 0.9f))}", Look());
        }
        Assert.Equal(3, Look().Split('\n').Count(l => l.StartsWith("text Hint") && l.EndsWith(Color.red.ToString())));

        Do("click ComputerClose");
        // Eight new hints fill all eight lines, so none of the old or red ones remain on screen.
        computer.AddNewHelp(Enumerable.Range(0, 8).Select(i => "new " + i).ToList());
        Open("Computer");
        for (int i = 0; i < 8; i++)
            Assert.Contains($"text Hint{i} \"new {7 - i}\" {new Color(0.9f, 0.9f, 0.9f)}", Look());
    }
}
