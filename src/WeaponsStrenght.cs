/*
 * Gives access to the tool image through a serializable group; Instance finds the active scene
 * copy.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class WeaponsStrenght : MonoBehaviour
{
    [Serializable]
    public class ScreenItem
    {
        // Shows the equipped tool.
        public Image ToolImage;
    }

    public ScreenItem screenItem = new ScreenItem();

    public static WeaponsStrenght Instance => FindObjectOfType<WeaponsStrenght>();
}
