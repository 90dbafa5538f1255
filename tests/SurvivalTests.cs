/*
 * Tests energy, sleep, eating, clothing, resurrection and levelling on the player data, advancing
 * the engine by frames where time matters. Values are set straight on playerData first so each
 * outcome can be checked against known numbers.
 */
using UnityEngine;
using Xunit;

public class SurvivalTests : GameTest
{
    [Fact]
    public void TheCeilingDrainsAndTheSleepButtonShowsWhenTired()
    {
        var data = game.playerData;
        data.maxEnergyCurrent = 20;
        Engine.Frame(1);
        // One second drains the ceiling by maxEnergyDrain, and current energy is capped to the new
        // ceiling.
        Assert.Equal(20 - data.maxEnergyDrain, data.maxEnergyCurrent, 3);
        Assert.Equal(data.maxEnergyCurrent, data.energyCurrent);
        Assert.True(game.roughSleep.activeSelf);

        data.lastHit = Time.time;
        Engine.Frame();
        // A hit at the current time hides the sleep button, as does being in water with no recent
        // hit.
        Assert.False(game.roughSleep.activeSelf);
        data.lastHit = -100;
        game.playerController.fps.GetComponent<SwimmingController>().inWater = true;
        Engine.Frame();
        Assert.False(game.roughSleep.activeSelf);
    }

    [Fact]
    public void RoughSleepPassesTimeThenRestores()
    {
        var data = game.playerData;
        data.ChangeMaxEnergy(10);
        // Energy is driven low before sleeping so the restore below is visible.
        data.ChangeEnergy(-95);
        Program.Press("BtnRoughSleep");
        Engine.Frame();
        // While sleeping, time runs at 0.01, and RunFrames lets the sleep finish.
        Assert.Equal(0.01f, Time.timeScale);
        Program.RunFrames();
        Engine.Frame();
        // Sleep ends at day time 0.55 with the sun turned, the ceiling restored to 50, energy
        // equal to it, the button hidden and time back to 1.
        Assert.Equal(0.55f, game.daynight.dayTime, 3);
        Assert.NotEqual(0, game.daynight.transform.forward.y, 3);
        Assert.Equal(50, data.maxEnergyCurrent, 1);
        Assert.Equal(data.maxEnergyCurrent, data.energyCurrent);
        Assert.False(game.roughSleep.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void EatingSpendsFoodAndRestoresWithinMaxima()
    {
        var data = game.playerData;
        (data.healthCurrent, data.energyCurrent, data.warmcurrent) = (50, 95, 90);
        game.LootTheItem(ItemType.AntiRad, 1);
        // Eating fists changes nothing and keeps their count at 1.
        game.Eat(ItemType.Fists);
        game.Eat(ItemType.AntiRad);
        // AntiRad adds to all three values, and each stops at its maximum: health 50 rises to 70,
        // energy 95 and warmth 90 both stop at 100.
        Assert.Equal((70f, 100f, 100f), (data.healthCurrent, data.energyCurrent, data.warmcurrent));
        Assert.Equal((1, 0, true), (Count(ItemType.Fists), Count(ItemType.AntiRad), game.soundEat.isPlaying));
        game.soundEat.Pause();
        // With no AntiRad left, eating plays no sound.
        game.Eat(ItemType.AntiRad);
        Assert.False(game.soundEat.isPlaying);
    }

    [Fact]
    public void ClothesFillTheirSlotAndABiggerBagReplacesTheOld()
    {
        var data = game.playerData;
        game.LootTheItem(ItemType.Jacket, 2);
        game.Wear(ItemType.Jacket);
        // Wearing the jacket twice uses only one, since the slot is already filled; the maxima
        // rise to 110 health and 120 warmth.
        game.Wear(ItemType.Jacket);
        Assert.Equal((1, "Jacket", 110f, 120f), (Count(ItemType.Jacket), game.Body.image.sprite.name, data.healthMax, data.warmMax));

        game.LootTheItem(ItemType.SmallBag, 1);
        game.LootTheItem(ItemType.BigBag, 1);
        game.Wear(ItemType.SmallBag);
        // The small bag raises the maximum to 10, leaving 7 empty slots.
        Assert.Equal((10, 7), (data.InventoryMaxSize, InventoryBackpack.Instance.emptySlots));
        game.Wear(ItemType.BigBag);
        // The big bag replaces the small one in the bag slot, giving 14, and is taken from the
        // backpack.
        Assert.Equal((14, 0), (data.InventoryMaxSize, Count(ItemType.BigBag)));
        Assert.Equal(ItemType.BigBag, game.clothController.weared[Slot.bag].Stats.type);

        Restart();
        // The maximum, health cap and leftover jacket all survive a restart.
        Assert.Equal((14, 110f, 1), (game.playerData.InventoryMaxSize, game.playerData.healthMax, Count(ItemType.Jacket)));
    }

    [Fact]
    public void ResurrectionRestoresThePlayer()
    {
        var data = game.playerData;
        (data.healthCurrent, data.energyCurrent, data.maxEnergyCurrent) = (0, 0, 0);
        game.playerController.isActive = false;
        game.ScreenLose.SetActive(true);
        game.SetPause(true);
        Program.Press("RecurrectPlayer");
        // Resurrection sets health, energy and its ceiling to 100, reactivates control and the
        // joystick, closes the lose screen, resumes time and logs the reward event.
        Assert.Equal((100f, 100f, 100f), (data.healthCurrent, data.energyCurrent, data.maxEnergyCurrent));
        Assert.True(game.playerController.isActive && game.joy.GetComponent<Canvas>().enabled && !game.ScreenLose.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("analytics: Reward Continue Earned", log.ToString());
    }

    [Fact]
    public void TheLevelRisesByOneAndXpKeepsTheRest()
    {
        var data = game.playerData;
        data.PlayerXPAdd(30);
        Program.Press("Debug_LevelUp");
        // A debug level-up clears the 30 XP gathered before it.
        Assert.Equal((2, 0), (data.playerLVL, data.playerXP));
        data.PlayerXPAdd(130);
        // From level 2, 130 XP raises one level and keeps 30, so this level costs 100.
        Assert.Equal((3, 30), (data.playerLVL, data.playerXP));
    }
}
