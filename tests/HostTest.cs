using System;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test is a new player on a new launch: nothing stored, signed out, billing unpaid; it then
// starts the example as the program does and types its commands.
public abstract class HostTest
{
    protected HostTest()
    {
        PlayerPrefs.DeleteAll();
        PlayGamesPlatform.Instance.SignOut();
        BillingService.paysPurchases = false;
        BillingService.started = false;
        Time.timeScale = 1f;
        GameOverScreen.userWon = false;
        DragonoidHealth.totalNumOfDeadDragonoids = 0;
        RedDragonHealth.totalNumOfDeadRedDragons = 0;
    }

    protected static string Start(params string[] lines)
    {
        ProfileManager.SetPlayerProfile(null);
        return Run(() => Program.Start(), lines);
    }

    protected static string Run(params string[] lines) { return Run(() => { }, lines); }

    private static string Run(Action first, string[] lines)
    {
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        try
        {
            first();
            foreach (string line in lines) Program.Execute(line);
        }
        finally { Console.SetOut(console); }
        return output.ToString().Replace("\r", "");
    }
}
