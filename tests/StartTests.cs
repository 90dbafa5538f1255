/*
 * Exercises the game's start and save cycle, slot rules for looting and consuming, equipping,
 * pausing, the tutorial, the menu, replay, texture files and a few helpers. Restart and
 * Program.BuildGame rebuild the game on the same save folder, which is how these tests check what
 * survives a restart.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void NewGameEquipsFistsAndTheNextStartContinues()
    {
        // A fresh start has an empty journal, fists equipped, a transparent joystick image, the
        // intro open and a save holding only the fists.
        Assert.Empty(LootJournal.Instance.messages);
        Assert.Equal(ItemType.Fists, Assert.Single(InventoryEquipped.Instance.itemsDictionary.Values).type);
        Assert.Equal(0, game.joy.transform.GetChild(0).GetComponent<Image>().color.a);
        Assert.True(game.intro.activeSelf);
        Assert.Equal("item Fists 1", File.ReadAllText(Path.Combine(Application.persistentDataPath, "save.txt")).Trim());

        game.LootTheItem(ItemType.Wood, 2);
        Restart();
        // After a restart the saved wood and fists return, and the fists are in hand.
        Assert.Equal((1, 2, ItemType.Fists), (Count(ItemType.Fists), Count(ItemType.Wood), game.weaponController.weaponInHand));

        game.RestartWithAds();
        Restart();
        Restart();
        // Splitting into two pieces means the ad line appears exactly once across both restarts
        // after RestartWithAds.
        Assert.Equal(2, log.ToString().Split("ad asked for at missiontrigger1").Length);
    }

    [Fact]
    public void TypedLootAndConsumeKeepTheSlots()
    {
        Program.Press("LootTheItem 2");
        Program.Press("LootTheItem Wood 2");
        game.LootTheItem(ItemType.Stone, 0);
        // Looting zero stone writes no journal line, so only the two wood messages appear.
        Assert.Equal(new[] {"Wood +1", "Wood +2"}, LootJournal.Instance.messages);

        game.playerData.InventoryMaxSize = 2;
        // Fists and wood already fill both slots: new stone is refused with the full message, yet
        // one more wood still stacks, making 4.
        game.LootTheItem(ItemType.Stone, 1);
        game.LootTheItem(ItemType.Wood, 1);
        Assert.Equal((0, 4), (Count(ItemType.Stone), Count(ItemType.Wood)));
        Assert.Equal("My inventory is full", LootJournal.Instance.messages[2]);

        Program.Press("ConsumeItem 2");
        // The hot panel count follows the backpack, both dropping from 4 to 3.
        Assert.Equal((3, 3), (Count(ItemType.Wood), InventoryHotPanel.Instance.itemsDictionary[ItemType.Wood].count));
        game.LootTheItem(ItemType.Fists, 1);
        Assert.True(game.ConsumeItem(ItemType.Fists) && game.ConsumeItem(ItemType.Fists));
        // With two fists, two consumes succeed and a third fails; the emptied slot leaves the hot
        // panel and only wood remains, so the size is 1.
        Assert.False(game.ConsumeItem(ItemType.Fists));
        Assert.False(InventoryHotPanel.Instance.itemsDictionary.ContainsKey(ItemType.Fists));
        Assert.Equal(1, game.playerData.InventorySize);
    }

    [Fact]
    public void EquipPutsACopyOfTheItemInHand()
    {
        game.LootTheItem(ItemType.Wood, 1);
        game.Equip(ItemType.Wood);
        // The equipped entry still names the backpack as its parent, and equipping does not take
        // the wood out of the backpack.
        var equipped = Assert.Single(InventoryEquipped.Instance.itemsDictionary.Values);
        Assert.Same(InventoryBackpack.Instance, equipped.parentInventory);
        Assert.Equal(("Wood", ItemType.Wood, ItemType.Wood, 1),
            (WeaponsStrenght.Instance.screenItem.ToolImage.sprite.name, equipped.type, game.weaponController.weaponInHand, Count(ItemType.Wood)));
    }

    [Fact]
    public void PauseStopsTimeAndTheTutorialOpensOnce()
    {
        var step = game.soundStep.volume;
        Program.Press("SetPause True");
        Assert.Equal((0f, GameState.Pause), (Time.timeScale, game.playerData.gameState));
        Assert.False(game.joy.GetComponent<Canvas>().enabled || game.soundMain.isPlaying);
        Assert.True(game.soundMenu.isPlaying);
        // Pausing cuts the step sound to a tenth, checked to three places; unpausing restores it
        // exactly.
        Assert.Equal(step / 10, game.soundStep.volume, 3);
        game.SetPause(false);
        Assert.Equal((1f, GameState.Play, step), (Time.timeScale, game.playerData.gameState, game.soundStep.volume));
        Assert.True(game.joy.GetComponent<Canvas>().enabled && game.soundMain.isPlaying);

        game.SwitchIntro(true);
        Assert.True(game.ScreenGameGUI.activeSelf && !game.intro.activeSelf);
        game.OpenTutor();
        Assert.True(game.tutor.activeSelf);
        game = Program.BuildGame();
        game.OpenTutor();
        // The tutorial opens on the first call only; the second call on a rebuilt game finds it
        // has already been shown.
        Assert.False(game.tutor.activeSelf);
    }

    [Fact]
    public void MenuStoresMoneyAndCountsExits()
    {
        Program.Press("GimmeMoney 7");
        game.LoadMenu();
        game.LoadMenu();
        // Two menu loads count two exits, store the money granted by GimmeMoney, request the menu
        // scene and leave time at 1.
        Assert.Equal((7, 2), (PlayerPrefs.GetInt("money"), PlayerPrefs.GetInt("ADS_EXITTOMENU")));
        Assert.Equal(("menu", 1f), (SceneManager.requestedScene, Time.timeScale));
    }

    [Fact]
    public void ReplayDeletesTheSaveAndANewGameBegins()
    {
        game.LootTheItem(ItemType.Wood, 1);
        game.PrepareToReplay();
        // Replay removes the save file and the gameStart key, so the rebuilt game starts new with
        // no wood and the intro open.
        Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "save.txt")));
        Assert.False(PlayerPrefs.HasKey("gameStart"));
        Assert.Equal("game", SceneManager.requestedScene);
        game = Program.BuildGame();
        Assert.Equal(0, Count(ItemType.Wood));
        Assert.True(game.intro.activeSelf);
    }

    [Fact]
    public void TexturesAreSavedLoadedAndDeleted()
    {
        var texture = new Texture2D(1, 1);
        texture.LoadImage(new byte[] {1, 2, 3});
        game.SaveTextureToFile(texture, "map.png");
        // Saving and loading must return the same bytes, and loading after deleting gives null.
        Assert.Equal(new byte[] {1, 2, 3}, game.LoadTextureFromFile("map.png").EncodeToPNG());
        game.DeleteFileAt("map.png");
        Assert.Null(game.LoadTextureFromFile("map.png"));
    }

    [Fact]
    public void FindTransformLooksAtTheParentBeforeItsChildren()
    {
        var root = new GameObject("a").transform;
        var deep = new GameObject("c").transform;
        deep.SetParent(new GameObject("b").transform);
        // The tree is a → b → c with a second c directly under a; b is attached first.
        deep.parent.SetParent(root);
        new GameObject("c").transform.SetParent(root);
        // The nested c is returned although a direct c exists, because the search enters b's
        // subtree before reaching a's later child.
        Assert.Same(deep, GameController.FindTransform(root, "c"));
        Assert.Null(GameController.FindTransform(root, "x"));
        Assert.Same(game, GameController.Instance);
        // Every word after the command name is printed, here "hello there".
        Program.Press("Debug_Print hello there");
        Assert.Contains("hello there", log.ToString());
    }

    [Fact]
    public void ParticlesMoveOnlyWhileShootingAndTurnAroundTheChosenAxes()
    {
        Engine.Clear();
        var particle = new GameObject("particles", typeof(demoParticleControl), typeof(particleTrailRotation));
        var trail = particle.GetComponent<particleTrailRotation>();
        trail.rotationSpeed = new Vector3(0, 90, 0);
        particle.transform.rotation = Quaternion.Euler(90, 0, 0);
        Engine.Frame(1);
        // With shootsTarget left false, the expected position after one second is 0.1 up on y.
        Assert.Equal("(0.00, 0.10, 0.00)", particle.transform.position.ToString());
        // Local rotation of 90 degrees about y turns the downward forward until it lies level, so
        // its y is 0.
        Assert.Equal(0, particle.transform.forward.y, 3);

        particle.GetComponent<demoParticleControl>().shootsTarget = true;
        trail.local = false;
        particle.transform.rotation = Quaternion.Euler(90, 0, 0);
        Engine.Frame(0.5f);
        // With shooting on, the object moves to z 6 in half a second, and world rotation about y
        // leaves a straight-down forward pointing down.
        Assert.Equal((6, -1), (particle.transform.position.z, MathF.Round(particle.transform.forward.y, 3)));
    }
}
