/*
 * Writes a "wear" line for each worn piece, then an "item" line for each backpack entry; LoadAll
 * reads them back in that order and passes each to GameController's LoadWear or LootTheItem.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;

// Saves the worn clothes and the backpack's items to a file, a line each.
public class GameSaver : MonoBehaviour
{
    public string fileName = "save.txt";

    private string FilePath => Path.Combine(Application.persistentDataPath, fileName);

    public void SaveAll()
    {
        var wear = GameController.Instance.clothController.weared.Values.Select(c => "wear " + c.Stats.type);
        var items = InventoryBackpack.Instance.itemsDictionary.Values.Select(i => "item " + i.type + " " + i.count);
        File.WriteAllLines(FilePath, wear.Concat(items));
    }

    public void LoadAll()
    {
        if (!File.Exists(FilePath)) return;
        foreach (var line in File.ReadAllLines(FilePath))
        {
            // Example: "item Wood 3" gives Wood and count 3, while "wear Jacket" gives only
            // Jacket; Enum.Parse needs the exact enum name or number.
            var words = line.Split(' ');
            var type = (ItemType) Enum.Parse(typeof(ItemType), words[1]);
            if (words[0] == "wear")
                GameController.Instance.LoadWear(type);
            else
                GameController.Instance.LootTheItem(type, int.Parse(words[2]), true);
        }
    }

    public void DeleteAll(UnityAction onDone)
    {
        GameController.Instance.DeleteFileAt(fileName);
        PlayerPrefs.DeleteKey("gameStart");
        onDone();
    }

    /// <summary>
    /// Because it saves on quit, each run ends by writing the file.
    /// </summary>
    private void OnApplicationQuit()
    {
        SaveAll();
    }
}
