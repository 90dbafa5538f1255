using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is one for the process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the start does, on a save folder of its own.
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();
    protected GameController game;

    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Time.timeScale = 1;
        Console.SetOut(log);
        game = Program.BuildGame();
    }

    protected static int Count(ItemType type) =>
        InventoryBackpack.Instance.itemsDictionary.TryGetValue(type, out var item) ? item.count : 0;

    // Quits (the game saves) and starts again.
    protected void Restart()
    {
        Engine.Quit();
        game = Program.BuildGame();
    }
}
