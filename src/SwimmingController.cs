/*
 * Holds one in-water flag and has no behaviour of its own.
 */
using UnityEngine;

public class SwimmingController : MonoBehaviour
{
    public bool inWater;
}
