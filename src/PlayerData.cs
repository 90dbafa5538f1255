/*
 * Each UpdateStats call lowers the energy ceiling by the frame's game time and caps energy under
 * it; food raises current values up to their maximums, and ChangeMaxStats shifts the maximums
 * themselves.
 */
using System;
using UnityEngine;

public class PlayerData : MonoBehaviour
{
    public float healthCurrent = 100, healthMax = 100, lastHealth = 100;
    public float energyCurrent = 100, energyMax = 100;

    //потолок энергии
    public float maxEnergyCurrent = 100, maxEnergyMax = 100;

    // How much of the energy ceiling game time takes each second.
    public float maxEnergyDrain = 0.05f;

    public float warmcurrent = 100, warmMax = 100, warmCoaf = 1;

    // When the player was last hit (game time).
    public float lastHit = -100;

    public int playerLVL = 1, playerXP, playerXPtogetLVL = 100;
    public int scores;
    public int InventorySize, InventoryMaxSize = 6;
    public GameState gameState;

    public void PlayerXPAdd(int xp)
    {
        playerXP += xp;
        // One level at most per call: needing 100, adding 250 xp to 0 gives one level and leaves
        // 150 xp.
        if (playerXP >= playerXPtogetLVL)
        {
            playerLVL++;
            playerXP -= playerXPtogetLVL;
        }
    }

    //основные таймеры
    public void UpdateStats()
    {
        // Example: with ceiling 100 and drain 0.05, a 0.02 s frame gives 99.999; ChangeMaxEnergy
        // keeps the result between 0 and maxEnergyMax.
        ChangeMaxEnergy(maxEnergyCurrent - maxEnergyDrain * Time.deltaTime);
        energyCurrent = Math.Min(energyCurrent, maxEnergyCurrent);
    }

    public void ChangeMaxEnergy(float value)
    {
        maxEnergyCurrent = Math.Clamp(value, 0, maxEnergyMax);
    }

    public void ChangeEnergy(float amount)
    {
        // Bounded by energyMax; the lower ceiling applies only in UpdateStats.
        energyCurrent = Math.Clamp(energyCurrent + amount, 0, energyMax);
    }

    public void ChangeStats(FoodStats food)
    {
        healthCurrent = Math.Min(healthMax, healthCurrent + food.AddHealth);
        energyCurrent = Math.Min(energyMax, energyCurrent + food.AddEnergy);
        warmcurrent = Math.Min(warmMax, warmcurrent + food.AddWarm);
    }

    /// <summary>
    /// Current values stay as they are, and negative amounts lower the maximums.
    /// </summary>
    public void ChangeMaxStats(float health, float energy, float warm, float warmCoaf, int bagSlots)
    {
        healthMax += health;
        energyMax += energy;
        warmMax += warm;
        this.warmCoaf += warmCoaf;
        InventoryMaxSize += bagSlots;
    }
}
