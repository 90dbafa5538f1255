// The start: does the engine's part for the game scene, or with "particles" for the demo scene.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Objects that BuildGame creates and then hides, all but ScreenGameGUI and playingPanel, and
    /// that Print lists as shown while active.
    /// </summary>
    private static readonly string[] screens =
    {
        "cooldown", "cooldownArrow", "ScreenWin", "ScreenLose", "ScreenGameGUI", "tutor", "intro", "btnLoot",
        "roughSleep", "inventorypanel", "BoxPanel", "playingPanel", "btnCreator", "btnCreatorCancel", "slider"
    };

    /// <summary>
    /// How many journal messages Print has already written; BuildGame resets it because the rebuilt
    /// LootJournal starts empty.
    /// </summary>
    private static int journalShown;

    public static void Main(string[] args)
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        if (args.Contains("particles"))
        {
            RunParticles();
            return;
        }

        BuildGame();
        Print();
        // Each input line is one press followed by frames until no coroutine remains; at end of
        // input ReadLine gives null, the loop ends and Engine.Quit sends OnApplicationQuit.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            try
            {
                Press(line);
                RunFrames();
            }
            catch (Exception e)
            {
                // A failed press is reported and the loop goes on; GetBaseException unwraps the
                // TargetInvocationException that reflection puts around the handler's own
                // exception.
                Console.WriteLine("error: " + e.GetBaseException().Message);
            }

            // Read and cleared once per line, so a LoadScene call acts once; only "game" rebuilds
            // the world, and any other name is just printed.
            var scene = SceneManager.requestedScene;
            SceneManager.requestedScene = null;
            if (scene != null) Console.WriteLine("scene: " + scene);
            if (scene == "game") BuildGame();
            Print();
        }

        Engine.Quit();
    }

    public static GameController BuildGame()
    {
        Engine.Clear();
        journalShown = 0;
        // The three appended names get objects but are not screens, so they are neither hidden nor
        // listed; cooldownArrow gets a RectTransform, fps a SwimmingController, and the rest an
        // Image.
        foreach (var name in screens.Append("WaterProDaytime").Append("fps").Append("ToolImage"))
            new GameObject(name, name == "cooldownArrow" ? typeof(RectTransform) : name == "fps" ? typeof(SwimmingController) : typeof(Image));
        new GameObject("joystickImage", typeof(Image)).transform.SetParent(new GameObject("joy", typeof(Canvas)).transform);
        foreach (var name in new[] {"soundEat", "soundMain", "soundMenu", "soundStep"})
            new GameObject(name, typeof(AudioSource));
        foreach (var name in new[] {"Head", "Body", "Lags", "Hands", "Steps", "Bag"})
            new GameObject(name, typeof(ArmoryItemSprite), typeof(Image));
        foreach (var type in new[] {typeof(InventoryBackpack), typeof(InventoryHotPanel), typeof(InventoryEquipped), typeof(BoxPack), typeof(InventoryBackpackBox)})
            new GameObject(type.Name, type, typeof(GridLayoutGroup));
        foreach (var type in new[]
        {
            typeof(ItemsSetup), typeof(LootJournal), typeof(WeaponController), typeof(WeaponsStrenght), typeof(GameSaver), typeof(Creator),
            typeof(DayNightSurvival), typeof(ClothController), typeof(RecipesWindow), typeof(RecipeDetails), typeof(PlayerController)
        })
            new GameObject(type.Name, type);
        // With the player at height 1 and unrotated, a downward ray cast from one unit ahead, as
        // Creator casts it, starts at (0, 1, 1) and meets the flat ground at (0, 0, 1).
        Named("PlayerController").transform.position = new Vector3(0, 1, 0);

        var recipe = new GameObject("CampfireRecipe", typeof(CraftingRecipe)).GetComponent<CraftingRecipe>();
        recipe.result = ItemType.Campfire;
        recipe.ingredients.Add(new CraftingRecipe.Ingredient {type = ItemType.Wood, count = 3});
        recipe.ingredients.Add(new CraftingRecipe.Ingredient {type = ItemType.Stone, count = 1});
        Named("RecipesWindow").GetComponent<RecipesWindow>().recipes.Add(recipe);
        var tree = new GameObject("Tree", typeof(Collider), typeof(LootItem)).GetComponent<LootItem>();
        tree.money = 5;
        tree.loot.Add(new LootItem.Loot {item = ItemType.Wood, minCount = 1, maxCount = 3, chance = 50});
        tree.loot.Add(new LootItem.Loot {item = ItemType.Stone, maxCount = 2, chance = 50});
        var chest = new GameObject("Chest", typeof(Collider), typeof(Chest)).GetComponent<Chest>();
        chest.maxCapacitySize = 6;
        chest.loot.Add(new LootItem.Loot {item = ItemType.AntiRad, maxCount = 2});
        chest.loot.Add(new LootItem.Loot {item = ItemType.Jacket, maxCount = 1});

        // GameController is made after everything it may look up; SetReferences then fills null
        // fields, and any Awake or Start it has waits for the RunFrames below.
        new GameObject("GameController", typeof(GameController));
        SetReferences();
        // Set by hand: SetReferences fills only a behaviour's own null fields, and screenItem
        // already holds an object whose ToolImage it never sees.
        Named("WeaponsStrenght").GetComponent<WeaponsStrenght>().screenItem.ToolImage = Named("ToolImage").GetComponent<Image>();
        // Hidden only after SetReferences, which finds inactive objects by name too; behaviours on
        // hidden objects get no Awake or Start until they are shown.
        foreach (var name in screens.Except(new[] {"ScreenGameGUI", "playingPanel"}).Append("RecipesWindow").Append("RecipeDetails"))
            Named(name).SetActive(false);
        // Gives every active behaviour its Awake and Start before the first command, and plays out
        // any coroutines they start.
        RunFrames();
        return GameController.Instance;
    }

    // The inspector's references: a field is set from the object of its name, else from its own
    // object, else from the only scene component of its type. An unset list starts empty.
    private static void SetReferences()
    {
        var all = Engine.objects.SelectMany(o => o.components).ToList();
        foreach (var behaviour in all.OfType<MonoBehaviour>())
        foreach (var field in behaviour.GetType().GetFields().Where(f => !f.IsStatic && f.GetValue(behaviour) == null))
        {
            var type = field.FieldType;
            var named = Named(field.Name);
            // A GameObject field needs an object named like the field, case ignored; with none,
            // the field stays null.
            if (type == typeof(GameObject))
                field.SetValue(behaviour, named);
            else if (typeof(Component).IsAssignableFrom(type))
            {
                var only = all.Where(type.IsInstanceOfType).ToList();
                // Example: ArmoryItemSprite.image on "Head" finds no object called "image", so it
                // takes the Image on Head itself; with two or more candidates and no name match,
                // the field stays null.
                field.SetValue(behaviour, named?.GetComponent(type) ?? behaviour.GetComponent(type) ?? (only.Count == 1 ? only[0] : null));
            }
            else if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
                field.SetValue(behaviour, Activator.CreateInstance(type));
        }
    }

    /// <summary>
    /// Case is ignored and inactive objects are included, unlike GameObject.Find; the earliest
    /// created match wins.
    /// </summary>
    public static GameObject Named(string name) =>
        Engine.objects.FirstOrDefault(o => string.Equals(o.name, name, StringComparison.OrdinalIgnoreCase));

    public static void RunFrames()
    {
        // One frame always runs, even with no coroutine pending; a 3-second WaitForSeconds at time
        // scale 1 takes 150 frames of 0.02 s.
        do Engine.Frame();
        while (Engine.Busy);
    }

    // Calls the handler the way the engine's button does; a lone string parameter takes the rest of the line.
    public static void Press(string line)
    {
        // Example: "InventoryBackpack.UpdateItemCount Wood 3" targets that component with the
        // arguments Wood and 3, and "inventorypanel.SetActive true" calls SetActive on that
        // object.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        var path = words[0].Split('.');
        var rest = line.Trim().Substring(words[0].Length).Trim();
        // A one-word command goes to GameController; otherwise the receivers are objects named
        // exactly as the first segment, then components whose object or class name matches it, and
        // the last segment names the method.
        var receivers = path.Length == 1
            ? new object[] {GameController.Instance}
            : Engine.objects.Where(o => o.name == path[0]).Concat<object>(Engine.objects.SelectMany(o => o.components)
                .Where(c => c.name == path[0] || c.GetType().Name == path[0]));
        foreach (var receiver in receivers)
        foreach (var method in receiver.GetType().GetMethods().Where(m => m.Name == path[^1]))
        {
            var parameters = method.GetParameters();
            var given = parameters.Length == 1 && parameters[0].ParameterType == typeof(string) ? new[] {rest} : words.Skip(1).ToArray();
            // Overloads that can't take this many words are skipped; trailing optional parameters
            // that are not given take their defaults.
            if (given.Length > parameters.Length || given.Length < parameters.Count(p => !p.IsOptional)) continue;
            object[] values;
            try
            {
                values = parameters.Select((p, i) => i < given.Length ? Parse(given[i], p.ParameterType) : p.DefaultValue).ToArray();
            }
            catch
            {
                // A word that doesn't parse for this overload moves on to the next candidate
                // instead of failing the press.
                continue;
            }

            method.Invoke(receiver, values);
            return;
        }

        throw new ArgumentException("no handler takes " + line);
    }

    // An item by name or number, a scene object by name, or a plain value.
    private static object Parse(string text, Type type)
    {
        // Enum.Parse takes the name, case-sensitive, or the number: "Wood" and "2" both give
        // ItemType.Wood.
        if (type.IsEnum) return Enum.Parse(type, text);
        if (type == typeof(GameObject)) return Named(text) ?? throw new ArgumentException(text);
        // An unknown name makes Named return null and throws here, which the catch in Press treats
        // as a mismatched overload.
        if (typeof(Component).IsAssignableFrom(type)) return Named(text).GetComponent(type) ?? throw new ArgumentException(text);
        return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
    }

    private static void Print()
    {
        var journal = LootJournal.Instance.messages;
        foreach (var message in journal.Skip(journalShown))
            Console.WriteLine("journal: " + message);
        journalShown = journal.Count;
        var data = GameController.Instance.playerData;
        string Items(Inventory inventory) => string.Join(", ", inventory.itemsDictionary.Values.Select(i => i.type + " " + i.count));
        Console.WriteLine($"backpack: {Items(InventoryBackpack.Instance)} ({data.InventorySize}/{data.InventoryMaxSize} slots)");
        if (BoxPack.Instance.itemsDictionary.Count > 0) Console.WriteLine("chest: " + Items(BoxPack.Instance));
        // Energy and ceiling show at most one decimal, so 99.999 prints as 100; invariant
        // formatting keeps dots as decimal points.
        Console.WriteLine(FormattableString.Invariant(
            $"health {data.healthCurrent}/{data.healthMax}, energy {data.energyCurrent:0.#}/{data.energyMax} (ceiling {data.maxEnergyCurrent:0.#}), warmth {data.warmcurrent}/{data.warmMax}, level {data.playerLVL} xp {data.playerXP}, scores {data.scores}, in hand {GameController.Instance.weaponController.weaponInHand}, {data.gameState} x{Time.timeScale}"));
        Console.WriteLine("shown: " + string.Join(", ", screens.Where(s => Named(s).activeSelf)));
    }

    private static void RunParticles()
    {
        var demo = new GameObject("particles", typeof(demoParticleControl), typeof(particleTrailRotation));
        demo.GetComponent<demoParticleControl>().shootsTarget = true;
        demo.GetComponent<particleTrailRotation>().rotationSpeed = new Vector3(0, 0, 90);
        // 60 frames of 1/60 s make one second at time scale 1; frames 15, 30, 45 and 60 print,
        // which gives four lines.
        for (var frame = 1; frame <= 60; frame++)
        {
            Engine.Frame(1f / 60);
            if (frame % 15 == 0)
                Console.WriteLine($"frame {frame}: position {demo.transform.position}, rotation {demo.transform.rotation}");
        }
    }
}
