using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A new game for each test, played through the host's own commands, its log kept.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter log = new StringWriter();
    protected readonly Lab lab;

    protected Play(bool newGame = true)
    {
        Console.SetOut(log);
        lab = Lab.Start();
        if (newGame)
            Do("click NewGame");
    }

    public void Dispose() => Console.SetOut(console);

    protected void Do(params string[] commands)
    {
        foreach (string command in commands)
            Assert.Equal("", lab.Command(command));
    }

    protected string Look() => lab.Command("look");

    protected T Get<T>(string name) => lab.Get<T>(name);

    protected RecipesBook Book => Get<RecipesBook>("RecipesBook");

    protected CarringObject Carried => lab.Worker.currentCarringObject;

    /// <summary>
    /// Sets days and the day and night minutes through the settings panel, then starts.
    /// </summary>
    protected void Settings(float days, float dayMinutes, float nightMinutes, params string[] slides)
    {
        Do("click Settings", $"slide Days {days}", $"slide DayMinutes {dayMinutes}", $"slide NightMinutes {nightMinutes}");
        Do(slides);
        Do("click SettingsClose", "click NewGame");
    }

    /// <summary>
    /// Walks to a station, which opens its menu.
    /// </summary>
    protected void Open(string station) => Do("click " + station, "wait 7");

    protected void Take(int code)
    {
        Open("Shelf");
        Do("click Shelf" + Array.FindIndex(Get<Shelvs>("Shelf").objectsOnShelvs, o => o != null && o.ObjectCode == code), "click ShelfClose");
    }

    /// <summary>
    /// Takes the item from the shelf and puts it on the station with the menu's button.
    /// </summary>
    protected void Bring(int code, string station, string button, string close)
    {
        Take(code);
        Open(station);
        Do("click " + button, "click " + close);
    }

    protected void WaitFor(Func<bool> condition, float seconds = 60)
    {
        for (float t = 0; t < seconds && !condition(); t += 0.1f)
            Do("wait 0.1");
        Assert.True(condition());
    }

    protected void PassNight()
    {
        WaitFor(() => GlobalTimer.timeOfDay == TimeOfDay.night);
        WaitFor(() => GlobalTimer.timeOfDay == TimeOfDay.day);
    }
}
