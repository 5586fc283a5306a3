/*
 * Tests of the main menu, the settings panel, quitting, and the close buttons of every station's
 * menu. Most of them click on the floor afterwards to check that clicks reach the lab again,
 * judged by where the worker ends up.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    public MenuTests() : base(false)
    {
    }

    [Fact]
    public void NewGameClosesTheMainMenuStartsTheClockAndLetsClicksReachTheLab()
    {
        // Before NewGame, a floor click moves nothing: the worker stays at its start of (0, 0,
        // -15).
        Do("click 500 300", "wait 1");
        Assert.Contains("button NewGame", Look());
        Assert.Contains("text HudTime \"5:00\"", Look());
        Assert.Equal(new Vector3(0, 0, -15), lab.Worker.transform.position);

        Do("click NewGame", "click 500 300", "wait 5");
        string screen = Look();
        Assert.DoesNotContain("button NewGame", screen);
        Assert.DoesNotContain("text HudTime \"5:00\"", screen);
        // The screen point 500, 300 maps through the fixed camera to world x = (500 − 500) / 20 =
        // 0 and z = (300 − 450) / 20 = −7.5.
        Assert.Equal(new Vector3(0, 0, -7.5f), lab.Worker.transform.position);
    }

    [Fact]
    public void SettingsHandTheirValuesOnWhenClosedAndBringTheMainButtonsBack()
    {
        Do("click Settings", "slide Days 3", "slide DayMinutes 1", "slide NightMinutes 2", "slide Hints 4", "slide Load 1", "wait 0.02");
        string panel = Look();
        Assert.DoesNotContain("button NewGame", panel);
        // The NightMinutes label shows the slider's value while the panel is open.
        Assert.Contains("text NightMinutesLabel \"2\"", panel);

        Do("click SettingsClose");
        string screen = Look();
        Assert.Contains("text HudDays \"3\"", screen);
        // Both lengths are minutes: 60 + 120 seconds.
        Assert.Contains("text HudTime \"3:00\"", screen);
        Assert.Contains("button NewGame", screen);
        Assert.DoesNotContain("slider", screen);
        // The Hints and Load slider values must reach the saboteur's and the rocket's fields of
        // these names only once the panel is closed.
        Assert.Equal(4, Lab.Field(Get<EvilOne>("NightOne"), "nomberOfStringForDelete"));
        Assert.Equal(1, Lab.Field(Get<CargoRocket>("Rocket"), "nomberOfOneTypeIngredientAtRocket"));
    }

    [Fact]
    public void QuitEndsTheGame()
    {
        Do("click Quit");
        Assert.True(lab.Ended);
    }

    [Fact]
    public void AClickOnTheFloorWalksThereAndDropsThePendingStation()
    {
        // The floor is clicked before the worker reaches the Fridge, so the worker enters and
        // leaves it, ends on the floor point, and no Fridge menu stays open.
        Do("click NewGame", "click Fridge", "click 500 300", "wait 5");
        Assert.Contains("Enter at Fridge", log.ToString());
        Assert.Contains("Exit from Fridge", log.ToString());
        Assert.Equal(new Vector3(0, 0, -7.5f), lab.Worker.transform.position);
        Assert.DoesNotContain("FridgeClose", Look());
    }

    [Fact]
    public void EveryCloseButtonClosesItsMenuAndGivesClicksBack()
    {
        Do("click NewGame");
        string[] stations = { "Shelf", "Fridge", "Stove", "MixingTable", "SeparatingTable", "Changer", "CakeTable1", "Caker", "Computer", "Trashbin" };
        // Paired with the stations by index; the mixing and separating tables share TableClose.
        string[] closes = { "ShelfClose", "FridgeClose", "StoveClose", "TableClose", "TableClose", "ChangerClose", "CakeTableClose", "CakerClose", "ComputerClose", "TrashClose" };
        for (int i = 0; i < stations.Length; i++)
        {
            Open(stations[i]);
            Assert.Contains("button " + closes[i], Look());
            Do("click " + closes[i]);
            Assert.DoesNotContain("button " + closes[i], Look());
        }
        // After every menu has been closed, a floor click must still walk the worker.
        Do("click 500 300", "wait 7");
        Assert.Equal(new Vector3(0, 0, -7.5f), lab.Worker.transform.position);
    }
}
