/*
 * Holds the player's data link, an active flag and the fps object; money reads PlayerData.scores.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour
{
    public PlayerData playerData;
    public bool isActive = true;

    //камера
    public GameObject fps;

    public int money => playerData.scores;
}
