/*
 * Tracks worn clothes by slot: wearing replaces whatever held that slot, and removing clears the
 * slot whichever piece is in it.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClothController : MonoBehaviour
{
    public class Cloth
    {
        public ClothesStats Stats;
    }

    public Dictionary<Slot, Cloth> weared = new Dictionary<Slot, Cloth>();

    public void WearCloth(ClothesStats clothes)
    {
        weared[clothes.slot] = new Cloth {Stats = clothes};
    }

    public void RemoveCloth(ClothesStats clothes)
    {
        weared.Remove(clothes.slot);
    }
}
