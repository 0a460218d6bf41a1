using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Drives the game as a player does through the start: a data folder of its own, the Start scene, frames, taps and
/// clicks.
/// </summary>
public static class Play
{
    /// <summary>
    /// Loads Start, which loads Play, and waits for the menu and the leaderboard's first posts; a new data folder
    /// unless one is given.
    /// </summary>
    public static string Start(string strDataDir = null)
    {
        strDataDir = strDataDir ?? Path.Combine(Path.GetTempPath(), "tankgame-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", strDataDir);
        Host.Start();
        Host.Wait(1.2f);
        return strDataDir;
    }

    /// <summary>
    /// Taps three tenths of a second apart until the shots are spent, then waits for the run to end.
    /// </summary>
    public static void Run()
    {
        Host.Tap();
        while (PlayDatas.N_nBullet > 0 && !GameRunManager._instance.bGameOver)
        {
            Host.Wait(0.3f);
            Host.Tap();
        }
        for (int i = 0; i < 40 && !GameRunManager._instance.bGameOver; i++)
        {
            Host.Wait(0.5f);
        }
    }

    /// <summary>
    /// The pool's copies of a prefab that are out now.
    /// </summary>
    public static List<Transform> Spawned(string strPrefab)
    {
        List<Transform> lst = new List<Transform>();
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            if (t.name == strPrefab + "(Clone)" && PoolsManager.POOL_OBJS.IsSpawned(t))
            {
                lst.Add(t);
            }
        }
        return lst;
    }

    /// <summary>
    /// What the game logs (sounds, ads, the leaderboard, shares) while the action runs.
    /// </summary>
    public static string Log(Action action)
    {
        TextWriter old = Console.Out;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        try
        {
            action();
        }
        finally
        {
            Console.SetOut(old);
        }
        return sw.ToString();
    }
}
