/*
 * Keeps messages in arrival order; the overload with a sprite stores only the text and drops the
 * sprite.
 */
using System.Collections.Generic;
using UnityEngine;

// The on-screen message list.
public class LootJournal : MonoBehaviour
{
    public List<string> messages = new List<string>();

    public static LootJournal Instance => FindObjectOfType<LootJournal>();

    public void AddText(string text)
    {
        messages.Add(text);
    }

    public void AddText(string text, Sprite sprite)
    {
        AddText(text);
    }
}
