// Drives the game as a player does, through the host's commands and scenes.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Play
{
    static readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Environment.ProcessId + ".json");

    /// <summary>A new start with empty prefs (or a last round scored, which skips the tutorial).</summary>
    public static void Boot(int lastGameScore = 0, int seed = 1)
    {
        Environment.SetEnvironmentVariable("GAME_PREFS", prefs);
        PlayerPrefs.DeleteAll();
        if (lastGameScore != 0) PlayerPrefs.SetInt("lastGameScore", lastGameScore);
        GoogleIAB.ForgetOwned();
        UnityEngine.Random.InitState(seed);
        Host.Start();
    }

    public static string Do(string command) => Host.Do(command);

    /// <summary>What the stand-ins and scripts print while action runs.</summary>
    public static string Printed(Action action)
    {
        TextWriter before = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { action(); } finally { Console.SetOut(before); }
        return printed.ToString();
    }

    public static string Look() => Do("look");
    public static string Dialog() => System.Text.RegularExpressions.Regex.Match(Look(), @"label DialogText \[\w+\]: (.*)").Groups[1].Value;

    public static void ToMenu() => Do("wait 3.5");

    public static void ToGame()
    {
        ToMenu();
        Do("click StartGame");
        Do("wait 0.1");
    }

    public static GameManager Game => GameManager.instanc;
    public static int Green() => Array.FindIndex(Game.keys, k => k.target);

    /// <summary>
    /// Steers the hand with taps onto the green key (or another one) until a key is pressed, as a
    /// player would: a tap whenever the hand swings away from the key it should fall on.
    /// </summary>
    public static void PressKey(bool green)
    {
        int before = Green(), errors = Game.error_count, wait = 0;
        int target = green ? before : (before + 2) % 5;
        float last = Game.grannyHand.transform.position.x;
        for (int frame = 0; frame < 60 * 60; frame++)
        {
            float x = Game.grannyHand.transform.position.x, aim = Game.button[target].transform.position.x;
            if (wait-- <= 0 && Math.Abs(aim - x) > 30 && Math.Sign(x - last) != Math.Sign(aim - x))
            {
                Do("tap");
                wait = 20;
            }
            else Do("wait 0.0167");
            last = x;
            if (Green() != before || Game.error_count != errors) { Do("wait 0.0167"); return; }
        }
        throw new Exception("no key was pressed");
    }

    /// <summary>Four wrong keys, then frames until the end screen shows and the hand stops.</summary>
    public static void LoseRound()
    {
        while (Game.error_count < 4) PressKey(false);
        for (int i = 0; i < 60 * 20 && !Game.gameOverButtonIsActive; i++) Do("wait 0.0167");
    }
}
