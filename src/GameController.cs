/*
 * Runs the player's survival session from one scene object: it keeps the inventory in step with
 * looting, crafting, building, eating, equipping and wearing, drives pause, intro and tutorial
 * screens, and handles death, replay and menu transitions. Item changes go through LootTheItem and
 * ConsumeItem, which update the backpack, the hot panel and the recipe windows together. The
 * canloot field carries the result of the last add to the inventory, and other methods read it
 * afterwards. Timed actions run through the WorkAnimation coroutine, which nearly freezes game
 * time while it counts real seconds. Awake wires the player data and cached transforms before
 * Start loads the save and sets up a new game.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

[RequireComponent(typeof(PlayerData))]
public class GameController : MonoBehaviour
{
    /// <summary>
    /// Cached singleton reference, filled lazily by Instance.
    /// </summary>
    private static GameController _instance;

    [Header("Аниматоры")] public Animator cameraAnimator;

    [Header("Префабы ботов")] public GameObject deathParticlePrefab;

    public GameObject deathArrowPrefab;

    /// <summary>
    /// Seconds of real time that WorkAnimation spends before a loot pickup completes.
    /// </summary>
    [Header("Кулдаун крафта и сбора")] public float pickCooldown = 1.5f;

    public float craftCooldown = 2f;

    public GameObject cooldown;
    public GameObject cooldownArrow;
    /// <summary>
    /// True only while WorkAnimation is running its countdown.
    /// </summary>
    public bool isCooldown;

    [Header("Звуки")] public AudioSource soundEat;

    public AudioSource soundFry;
    public AudioSource soundWoodCut, soundStoneCut, soundRadiation;
    public AudioSource soundMain;
    public AudioSource soundMenu;
    public AudioSource soundStep;

    [Header("GUI")] public GameObject ScreenWin;

    public GameObject ScreenLose;
    public GameObject ScreenGameGUI;

    public GameObject tutor;

    public GameObject intro;

    public GameObject joy;
    public UnityEngine.UI.Image joystickImage;

    public GameObject btnLoot;
    public Pointer pointer;
    /// <summary>
    /// Mirrors the "tutor" PlayerPrefs key after OpenTutor runs.
    /// </summary>
    private bool tutorOpened;

    public GameObject CookButton;

    public bool canCook;

    public GameObject inventorypanel;

    public GameObject boxpanel;
    public GameObject plaingpanel;

    public SimpleFader simpleFader;

    public GameObject roughSleep;

    //хп деревьев и камней
    public GameObject crystalSpritePrefab;

    public HealthBarResources healthBarForResources;

    [Header("Список лутабельных объектов")]
    public List<Collider> lootsInRange;

    [Header("Контроллеры")] public PlayerController playerController;

    public WeaponController weaponController;
    public ClothController clothController;

    public PlayerData playerData;

    public GameSaver saver;

    [Header("Крафт объектов")] public Creator creator;

    public BuildSaver buildsaver;

    /// <summary>
    /// Player and water transforms, looked up once in Awake.
    /// </summary>
    [HideInInspector] public Transform pltr;
    [HideInInspector] public Transform wttr;

    private InventoryBackpack inventoryBackpack;

    [Header("Карта")] public FogOfWar fog;

    [Header("Сообщения")] public LootJournal lootJournal;

    /// <summary>
    /// Outcome of the most recent LootTheItem(ItemType, ...) call: true if the item fit into the
    /// inventory. CraftItem and the parameterless LootTheItem read it after that call.
    /// </summary>
    public bool canloot;

    public static GameController Instance
    {
        get
        {
            // Unity's overloaded null check also treats a destroyed instance as null, so a stale
            // reference triggers a fresh scene search.
            if (_instance == null) _instance = FindObjectOfType<GameController>();
            return _instance;
        }
    }

    public void Debug_Print(string text)
    {
        print(text);
    }

    public void Debug_LevelUp()
    {
        // Adds exactly the XP still missing for the next level, e.g. 80 of 100 gives 20.
        playerData.PlayerXPAdd(playerData.playerXPtogetLVL - playerData.playerXP);
    }

    //при нехватке энергии
    public void BtnRoughSleep()
    {
        // Both coroutines run together. WorkAnimation slows game time to 0.01 for 3 real seconds,
        // while FastTimeSpend advances the day clock on real time, so the clock still moves.
        StartCoroutine(WorkAnimation(OnRoughWakeUp, 3));
        StartCoroutine(FastTimeSpend(3, 0.3f)); // потрачено 30% от дня
    }

    [Header("Сон День Ночь")] public DayNightSurvival daynight;

    public GameObject textSleeping;

    private IEnumerator FastTimeSpend(float seconds, float timeSpend)
    {
        for (var i = 0; i < 20; i++)
        {
            // Spreads the total over 20 equal steps, e.g. 0.3 of a day over 3 s gives 0.015 per
            // step every 0.15 real seconds.
            daynight.AddTime(timeSpend / 20);
            daynight.UpdateTime();
            // Real-time waits are needed because WorkAnimation has slowed Time.timeScale while
            // this runs.
            yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(seconds / 20));
        }
    }

    public Image faderBlack1, faderBlack2;

    public GameObject btnSleep;

    [Header("Одежда")] public ArmoryItemSprite Head;

    public ArmoryItemSprite Body;
    public ArmoryItemSprite Lags;
    public ArmoryItemSprite Hands;
    public ArmoryItemSprite Steps;
    public ArmoryItemSprite Bag;

    [Header("Debug")] public float startWorldTimer;

    public void OnRoughWakeUp()
    {
        // Passes half of maxEnergyMax to ChangeMaxEnergy, then refills current energy to
        // energyMax.
        Instance.playerData.ChangeMaxEnergy(Instance.playerData.maxEnergyMax * 0.5f); // потратили 50% энергии
        Instance.playerData.ChangeEnergy(Instance.playerData.energyMax);

        roughSleep.SetActive(false);
    }

    public IEnumerator offsave()
    {
        yield return new WaitForSeconds(4);
    }

    //при смерти и рескоре за рекламу
    public void RecurrectPlayer()
    {
        // Restores health and lastHealth to the maximum, then both energy pools, before the player
        // is reactivated.
        playerController.playerData.healthCurrent = playerController.playerData.healthMax;
        playerController.playerData.lastHealth = playerController.playerData.healthMax;

        //energy
        playerController.playerData.maxEnergyCurrent = playerController.playerData.maxEnergyMax;
        playerController.playerData.energyCurrent = playerController.playerData.energyMax;

        ShowJOY();
        // Sets timeScale directly rather than through SetPause, so playerData.gameState is not
        // changed here.
        Time.timeScale = 1;
        playerController.isActive = true;
        ScreenLose.SetActive(false);
        Debug.Log("RELOAD");

        LANRIDORFlurry.Instance.pSetEventStr("Reward Continue Earned");
    }

    public void RestartWithAds()
    {
        // Start reads this flag on the next scene load and deletes it after one use.
        PlayerPrefs.SetInt("ADSonStart", 1);
    }

    //крафт объекта из обьекта BUILD
    public void CraftItem(CraftingRecipe craftingRecipe)
    {
        LANRIDORFlurry.Instance.pSetEventKeyVal("Craft Item", craftingRecipe.result.ToString());
        // The result is added first. Ingredients are then consumed one unit at a time, and only if
        // canloot shows that the result fit, so a full inventory costs nothing.
        LootTheItem(craftingRecipe.result, craftingRecipe.resultCount);
        if (canloot)
            foreach (var ingredient in craftingRecipe.ingredients)
                for (var i = 0; i < ingredient.count; i++)
                    ConsumeItem(ingredient.type);
    }

    //постройка
    public void UseItem(int type)
    {
        CreateItem((ItemType) type);
    }

    //создание обьекта/постройка
    private GameObject CreateObject(ItemType it, GameObject go, Quaternion q, Vector3 voffset, Vector3 position,
        bool isBuild = false, int type = -1)
    {
        // With a prefab, the object is spawned one unit ahead of the player from the given
        // position and treated as a build, whatever isBuild was passed in.
        if (go != null)
        {
            isBuild = true;
            go = Instantiate(go, position + playerController.transform.forward, go.transform.rotation);
            creator.UpdateObj2(go, ItemsSetup.Instance.itemsDictionary[it].buildMode);
        }
        else
        {
            isBuild = false;
        }

        go.transform.rotation = q;

        if (isBuild)
        {
            // The new build is parked far below the scene. When type is non-negative, it is handed
            // to creator along with its confirm, cancel and slider controls.
            go.transform.position = new Vector3(0, -1000, 0);

            if (type >= 0)
            {
                creator.obj = go;
                creator.btnCreator.SetActive(true);
                creator.btnCreatorCancel.SetActive(true);
                creator.slider.SetActive(true);
                creator.objtype = it;
            }
        }
        else
        {
            // Non-build items are taken from the inventory instead.
            ConsumeItem(it);
        }

        LANRIDORFlurry.Instance.pSetEventKeyVal("Build Item", type.ToString());
        // Building always closes the inventory.
        weaponController.CloseInventory();

        return go;
    }

    public void CreateItem(ItemType type)
    {
        var itemStats = ItemsSetup.Instance.itemsDictionary[type];
        // The ray goes straight down from the player. If it hits nothing, no object is created.
        if (Physics.Raycast(playerController.transform.position, Vector3.down, out var hitPos))
            CreateObject(itemStats.type, itemStats.prefab, itemStats.prefab.transform.rotation,
                new Vector3(0, 0, 0),
                hitPos.point,
                true,
                1
            );
    }

    public void ProcessLoot(Collider other, bool isEnter)
    {
        var canLoot = true;

        // A collider without a LootItem counts as lootable. One with a LootItem counts only while
        // its loot list is non-empty.
        if (other.GetComponent<LootItem>())
            canLoot = other.GetComponent<LootItem>().loot.Count > 0;
        btnLoot.SetActive(isEnter && canLoot);

        if (isEnter)
        {
            if (!lootsInRange.Contains(other))
                lootsInRange.Add(other);
        }
        else
        {
            if (lootsInRange.Contains(other))
                lootsInRange.Remove(other);
        }

        // The button stays while another lootable object is still in range.
        if (lootsInRange.Any(l => l != null && (!l.GetComponent<LootItem>() || l.GetComponent<LootItem>().loot.Count > 0)))
            btnLoot.SetActive(true);
    }

    public void WantToLootTheItem()
    {
        StartCoroutine(WorkAnimation(LootTheItem, pickCooldown));
    }

    public IEnumerator WorkAnimation(UnityAction onEnd, float workTime)
    {
        cooldown.SetActive(true);
        cooldownArrow.SetActive(true);
        isCooldown = true;
        // Game time nearly stops during the countdown, so the waits below must use real seconds.
        Time.timeScale = 0.01f;

        var arrowTransform = cooldownArrow.GetComponent<RectTransform>();
        // 20 ticks per second of work, e.g. 1.5 s gives 30 ticks of 0.05 s, with the arrow turning
        // 12° each tick. A workTime under 0.05 gives zero ticks, so the wait is skipped and onEnd
        // runs at once.
        var tickCount = Mathf.FloorToInt(20 * workTime);
        {
            var tick = workTime / tickCount;
            for (var i = 0; i < tickCount; i++)
            {
                yield return StartCoroutine(CoroutineUtil.WaitForRealSeconds(tick));
                arrowTransform.rotation = Quaternion.Euler(0, 0, -i * 360f / tickCount);
            }
        }

        cooldown.SetActive(false);
        cooldownArrow.SetActive(false);
        isCooldown = false;
        // Time scale is restored before onEnd runs, so the callback sees normal time.
        Time.timeScale = 1;

        onEnd();
    }

    //основной подбиратель лутабельных объектов
    public void LootTheItem()
    {
        // Null entries can appear when looted objects are destroyed, so they are filtered out. The
        // first remaining collider is the one looted.
        if (lootsInRange.Where(l => l != null).Count() > 0)
        {
            var loot = lootsInRange.Where(l => l != null).FirstOrDefault();

            var lootItem = loot.GetComponent<LootItem>();

            //get money
            if (lootItem != null)
            {
                // Money is paid out once, then zeroed, so looting the same object again gives no
                // money.
                GimmeMoney(lootItem.money);
                lootItem.money = 0;

                if (loot.GetComponent<Chest>())
                {
                    // A chest pauses the game and opens the box panel, moving its contents into
                    // the box view instead of the backpack.
                    SetPause(true);
                    weaponController.BoxPanel.SetActive(true);
                    weaponController.playingPanel.SetActive(false);
                    Loot2backpack(loot.GetComponent<Chest>());
                    btnLoot.SetActive(false);
                }
                else
                {
                    weaponController.playingPanel.SetActive(true);

                    var success = true;
                    var index = 0;
                    // count is fixed at the start. index advances only when an entry is skipped
                    // for a full inventory, so taken entries are always read at the current index.
                    for (int i = 0, count = lootItem.loot.Count; i < count; i++)
                    {
                        var l = lootItem.loot[index];
                        // An entry is skipped only when every slot is used and the item type is
                        // not already held. A held type can still stack.
                        if (playerData.InventorySize == playerData.InventoryMaxSize
                            && !inventoryBackpack.itemsDictionary.ContainsKey(l.item))
                        {
                            success = false;
                            index++;
                            continue;
                        }

                        // Starts at minCount and rolls once for each unit up to maxCount.
                        // Random.Range(0,100) yields 0–99, so chance 50 with min 1 and max 3 gives
                        // 1 to 3 items.
                        var lootCount = l.minCount;
                        for (var j = l.minCount + 1; j <= l.maxCount; j++)
                            if (UnityEngine.Random.Range(0, 100) < l.chance)
                                lootCount++;
                        LootTheItem(l.item, lootCount);
                        lootItem.TakeItem(index);
                        LANRIDORFlurry.Instance.pSetEventKeyVal("Harvest Item", l.item.ToString());
                    }

                    if (success) btnLoot.SetActive(false);
                    if (!success) LootJournal.Instance.AddText("Inventory is full");
                }
            }

            // canloot here is whatever the last inventory add set, which may come from an earlier
            // call when no item was added in this one.
            if (canloot)
            {
                // Only colliders without a LootItem are dropped from the list after looting.
                if (lootItem == null)
                    if (lootsInRange.Contains(loot))
                        lootsInRange.Remove(loot);

                if (lootsInRange.Count <= 0)
                    btnLoot.SetActive(false);
            }
        }
        else
        {
            btnLoot.SetActive(false);
            // With no valid entries left, the list is emptied of its nulls.
            lootsInRange.Clear();
        }
    }

    public void LootTheItem(int type)
    {
        LootTheItem((ItemType) type);
    }

    public void LootTheItem(ItemType type, int count = 1, bool hidden = false)
    {
        // Zero or negative counts do nothing, and canloot keeps its previous value.
        if (count <= 0) return;

        inventoryBackpack.gridLayoutGroup.enabled = true;
        // newCount is the absolute total handed to the UI, e.g. holding 4 and looting 3 gives 7.
        var newCount = count;

        if (inventoryBackpack.itemsDictionary.ContainsKey(type))
        {
            newCount = inventoryBackpack.itemsDictionary[type].count + count;
            canloot = true;
        }
        else if (playerData.InventorySize < playerData.InventoryMaxSize)
        {
            playerData.InventorySize++;
            canloot = true;
        }
        else
        {
            lootJournal.AddText("My inventory is full");
            canloot = false;
            // A full inventory adds nothing and shows the message.
            newCount = 0;
        }

        if (canloot)
        {
            inventoryBackpack.UpdateItemCount(type, newCount);
            InventoryHotPanel.Instance.UpdateItemCount(type, newCount);


            //обновить таррели крафтинга
            if (RecipeDetails.Instance)
                RecipeDetails.Instance.UpdateCount();

            if (RecipesWindow.Instance)
                RecipesWindow.Instance.UpdateAvailability();

            //сообщение сверху
            if (!hidden)
                lootJournal.AddText(ItemsSetup.Instance.GetName(type) + " +" + count,
                    ItemsSetup.Instance.itemsDictionary[type].inventoryItemSprite);
        }
    }

    public void Loot2backpack(Chest item)
    {
        // The chest is remembered so poot2backpack can later write the box contents back into it.
        BoxPack.Instance.loot = item;
        BoxPack.Instance.MaxSize = item.maxCapacitySize;
        InventoryBackpackBox.Instance.GatherAllitem();

        //obj -> array
        var type = new ItemType[item.loot.Count];
        var count = new int[item.loot.Count];
        for (var i = 0; i < item.loot.Count; i++)
        {
            type[i] = item.loot[i].item;
            // Chest entries keep their stored amount in maxCount, which poot2backpack also writes.
            count[i] = item.loot[i].maxCount;
        }

        Loot2backpack(type, count);
    }

    public void Loot2backpack(ItemType[] type, int[] count)
    {
        BoxPack.Instance.gridLayoutGroup.enabled = true;

        BoxPack.Instance.UpdateItemCount(type, count);
    }

    //обратно в сумку при закрытии ящика
    public void poot2backpack()
    {
        var types = new List<ItemType>();
        var counts = new List<int>();

        // Walks the enum so the written-back list follows enum order, keeping only types present
        // in the box.
        foreach (ItemType tp in Enum.GetValues(typeof(ItemType)))
            if (BoxPack.Instance.itemsDictionary.ContainsKey(tp))
            {
                types.Add(tp);
                counts.Add(BoxPack.Instance.itemsDictionary[tp].count);
            }

        // Contents are written back before the clearing below, which would otherwise leave nothing
        // to save.
        poot2backpack(types, counts);

        //clear
        foreach (var tp in ItemsSetup.Instance.itemsDictionary.Keys)
        {
            // Both box views are emptied for every configured item type.
            BoxPack.Instance.RemoveItem(tp, true);
        }

        foreach (var tp in ItemsSetup.Instance.itemsDictionary.Keys)
        {
            InventoryBackpackBox.Instance.RemoveItem(tp, true);
        }
    }

    //точно так же, как и Loot2backpack, только записываем в ящик - то, что есть в его ране
    public void poot2backpack(List<ItemType> type, List<int> count)
    {
        // The chest's loot list is replaced, not merged. Each pair of type[i] and count[i] becomes
        // one entry, so both lists must be the same length.
        BoxPack.Instance.loot.loot = new List<LootItem.Loot>();
        for (var i = 0; i < type.Count; i++)
        {
            BoxPack.Instance.loot.loot.Add(new LootItem.Loot());
            BoxPack.Instance.loot.loot[i].item = type[i];
            BoxPack.Instance.loot.loot[i].maxCount = count[i];
        }

        //если ящик оставили пустым - разрушить
        if (BoxPack.Instance.loot.loot.Count == 0) BoxPack.Instance.loot.SelfDistruction();
    }

    public void UpdateItems()
    {
    }

    //полноценная трата предмета
    public void ConsumeItem(int type)
    {
        ConsumeItem((ItemType) type);
    }

    public bool ConsumeItem(ItemType type)
    {
        // Returns false when the type is absent or its count is already zero, leaving everything
        // unchanged.
        if (inventoryBackpack.itemsDictionary.ContainsKey(type) && inventoryBackpack.itemsDictionary[type].count > 0)
        {
            // The count after removing one unit is computed here so the hot panel gets the new
            // total.
            var newCount = inventoryBackpack.itemsDictionary[type].count;

            newCount--;
            inventoryBackpack.RemoveItem(type, 1);
            InventoryHotPanel.Instance.UpdateItemCount(type, newCount);

            if (RecipeDetails.Instance)
                RecipeDetails.Instance.UpdateCount();

            if (RecipesWindow.Instance)
                RecipesWindow.Instance.UpdateAvailability();

            return true;
        }

        return false;
    }

    //надеть предмет (оружие)
    public void Equip(ItemType type)
    {
        WeaponsStrenght.Instance.screenItem.ToolImage.sprite = ItemsSetup.Instance.itemsDictionary[type]
            .inventoryItemSprite;
        // Reads the backpack entry by key, so the type must already be in the inventory. The
        // equipped slot receives a copy that points back to the backpack.
        var origItem = inventoryBackpack.itemsDictionary[type];
        var item = Instantiate(origItem);
        item.parentInventory = inventoryBackpack;
        InventoryEquipped.Instance.AddItem(item);
        weaponController.ChangeWeaponTo(type);
    }

    //съесть предмет
    public void Eat(ItemType type)
    {
        var itemStats = ItemsSetup.Instance.itemsDictionary[type];
        // Non-food items are ignored. Stats apply only if a unit could actually be consumed.
        if (itemStats is FoodStats)
        {
            var foodStats = itemStats as FoodStats;
            if (ConsumeItem(type))
            {
                playerData.ChangeStats(foodStats);
                soundEat.Play();

                if (type == ItemType.AntiRad)
                    playerData.warmcurrent = Mathf.Min(100, playerData.warmcurrent + 25);
            }
        }
    }

    //надеть облачко на перса
    public void UpdateWear(ClothesStats clothes)
    {
        // Slots not listed below fall back to Head.
        var slotItem = Head;
        switch (clothes.slot)
        {
            case Slot.head:
                slotItem = Head;
                break;

            case Slot.body:
                slotItem = Body;
                break;

            case Slot.hand:
                slotItem = Hands;
                break;

            case Slot.lags:
                slotItem = Lags;
                break;

            case Slot.steps:
                slotItem = Steps;
                break;

            case Slot.bag:
                slotItem = Bag;
                break;
        }

        slotItem.sprite = clothes.inventoryItemSprite;
        slotItem.Type = clothes.type;
        slotItem.UpdateSprites();
    }

    //одевание одежды
    public void Wear(ItemType type)
    {
        if (ItemsSetup.Instance.itemsDictionary[type] is ClothesStats)
        {
            var clothes = ItemsSetup.Instance.itemsDictionary[type] as ClothesStats;
            // Bag replacement happens only when the new bag adds more slots. The old bag's item is
            // consumed and all its max-stat bonuses are subtracted.
            if (clothController.weared.ContainsKey(clothes.slot) && clothes.slot == Slot.bag)
            {
                var oldbag = clothController.weared[Slot.bag];
                if (oldbag.Stats.BagSlotAdd < clothes.BagSlotAdd)
                {
                    ConsumeItem(oldbag.Stats.type);
                    clothController.RemoveCloth(clothes);
                    playerData.ChangeMaxStats(-oldbag.Stats.AddHealth, -oldbag.Stats.AddEnergy, -oldbag.Stats.AddWarm,
                        -oldbag.Stats.WarmCoaf,
                        -oldbag.Stats.BagSlotAdd);

                    inventoryBackpack.UpdateEmptyButtons();
                    UpdateWear(clothes);
                }
            } //обновить рюкзак

            // The second condition runs only when the slot is free, so an item is consumed only
            // when it will be worn. Its bonuses are then added to the max stats.
            if (!clothController.weared.ContainsKey(clothes.slot) && ConsumeItem(type))
            {
	            clothController.WearCloth(clothes);
	            UpdateWear(clothes);
	            playerData.ChangeMaxStats(clothes.AddHealth, clothes.AddEnergy, clothes.AddWarm, clothes.WarmCoaf,
		            clothes.BagSlotAdd);

	            inventoryBackpack.UpdateEmptyButtons();
            }
        }
    }

    public void LoadWear(ItemType type)
    {
        if (ItemsSetup.Instance.itemsDictionary[type] is ClothesStats)
        {
            var clothes = ItemsSetup.Instance.itemsDictionary[type] as ClothesStats;

            // Same as Wear but takes nothing from the inventory, and skips slots that are already
            // worn.
            if (!clothController.weared.ContainsKey(clothes.slot))
            {
                clothController.WearCloth(clothes);
                UpdateWear(clothes);
                playerData.ChangeMaxStats(clothes.AddHealth, clothes.AddEnergy, clothes.AddWarm, clothes.WarmCoaf,
	                clothes.BagSlotAdd);

                inventoryBackpack.UpdateEmptyButtons();
            }
        }
    }

    //переключение загаловка игры на игру
    //так as pause
    public void SwitchIntro(bool on)
    {
        // on = true pauses and shows the game GUI. on = false resumes, shows the intro and makes
        // the joystick's first child transparent.
        SetPause(on);

        ScreenGameGUI.SetActive(on);
        intro.SetActive(!on);

        var clr = Color.white;

        if (!on)
            clr.a = 0;

        joy.transform.GetChild(0).GetComponent<UnityEngine.UI.Image>().color = clr;
    }

    public void OpenTutor()
    {
        // The tutorial shows once: the key's presence means it was seen, and the first run sets
        // the key and pauses.
        tutorOpened = PlayerPrefs.HasKey("tutor");
        if (tutorOpened)
        {
            SetPause(false);
        }
        else
        {
            tutor.SetActive(true);
            SetPause(true);
            tutorOpened = true;
            PlayerPrefs.SetString("tutor", "true");
        }
    }

    public void HideJOY()
    {
        joy.GetComponent<Canvas>().enabled = false;
        joystickImage.enabled = false;
    }

    public void ShowJOY()
    {
        joy.GetComponent<Canvas>().enabled = true;
        joystickImage.enabled = true;
    }

    //загрузка основного диалога
    public void LoadMission()
    {
        SwitchIntro(false);
        PlayerPrefs.SetInt("tutor_", 1);
    }

    public void LoadMenu()
    {
        // Money is stored in PlayerPrefs before leaving. timeScale is global across scenes, so it
        // is reset in case the game was paused.
        PlayerPrefs.SetInt("money", playerController.money);
        PlayerPrefs.SetInt("ADS_EXITTOMENU", PlayerPrefs.GetInt("ADS_EXITTOMENU", 0) + 1);
        SceneManager.LoadScene("menu");
        Time.timeScale = 1;
    }

    public void SetPause(bool on)
    {
        // wasPaused guards the step volume, e.g. 1.0 becomes 0.1 on pause and 1.0 again on resume,
        // while a second pause leaves it at 0.1.
        var wasPaused = playerData.gameState == GameState.Pause;
        if (on)
        {
            Time.timeScale = 0;
            playerData.gameState = GameState.Pause;
            HideJOY();

            soundMenu.Play();//pause
            soundMain.Pause();//bg sound
            // Step volume is cut to a tenth on pause and multiplied by 10 on resume, each only
            // when the state changes.
            if (!wasPaused) soundStep.volume *= 0.1f;//foot step
        }
        else
        {
            Time.timeScale = 1;
            playerData.gameState = GameState.Play;
            ShowJOY();
            
            soundMenu.Pause();
            soundMain.Play();
            if (wasPaused) soundStep.volume *= 10.0f;
        }
    }

    public void DeleteFileAt(string filename)
    {
        // All file helpers resolve names against Application.persistentDataPath.
        File.Delete(Application.persistentDataPath + '/' + filename);
    }


    public Texture2D LoadTextureFromFile(string filename)
    {
        // The 1×1 texture is resized by LoadImage to the file's image. When the file is missing,
        // it is destroyed and null is returned.
        var texture = new Texture2D(1, 1);
        if (File.Exists(Application.persistentDataPath + '/' + filename))
        {
            var fileData = File.ReadAllBytes(Application.persistentDataPath + '/' + filename);
            texture.LoadImage(fileData);
        }
        else
        {
            Destroy(texture);
            texture = null;
        }

        return texture;
    }

    public void SaveTextureToFile(Texture2D texture, string filename)
    {
        File.WriteAllBytes(Application.persistentDataPath + '/' + filename, texture.EncodeToPNG());
    }

    private void Awake()
    {
        // RequireComponent guarantees PlayerData is on this object. It is shared with
        // playerController before any other method uses it.
        playerData = GetComponent<PlayerData>();
        playerController.playerData = playerData;

        inventoryBackpack = InventoryBackpack.Instance;

        pltr = playerController.transform;
        // Requires an object with this exact name in the scene at load.
        wttr = GameObject.Find("WaterProDaytime").transform;

        creator = FindObjectOfType<Creator>();
    }


    private void Start()
    {
        var isNewGame = false;

        // Set by RestartWithAds in the previous session and removed after one use.
        if (PlayerPrefs.HasKey("ADSonStart"))
        {
            GBNHZshow.Instance.Show("missiontrigger1");
            PlayerPrefs.DeleteKey("ADSonStart");
        }

        // The save is loaded before the new-game check, so a first run starts from whatever
        // LoadAll restores.
        saver.LoadAll();

        if (PlayerPrefs.GetInt("gameStart", 0) == 0)
        {
            PlayerPrefs.SetInt("gameStart", 1);
            isNewGame = true;
        }

        if (isNewGame)
        {
            //one time packer
            LootTheItem(ItemType.Fists, 1, true);
        }

        Equip(ItemType.Fists);

        if (isNewGame)
        {
            // A new game is saved at once, then the joystick is hidden and the intro is opened.
            saver.SaveAll();
            HideJOY();
            LoadMission();
        }
    }


    //запуск основных таймеров в цикле
    private void FixedUpdate()
    {
        // Stats update once per physics step, not per frame.
        playerData.UpdateStats();
    }


    //prepare ADS Watching
    public void PrepareToReplay()
    {
        // Replay reloads the game scene once the save data has been deleted.
        saver.DeleteAll(Replay);
    }

    //начать новую сессию игры
    private void Replay()
    {
        SceneManager.LoadScene("game");
    }

    public void GimmeMoney(int money)
    {
        playerData.scores += money;
    }

    //update in a tick
    private void Update()
    {
        //roughSleep
        roughSleep.SetActive(playerData.maxEnergyCurrent < playerData.maxEnergyMax *
            0.25f
                             && !playerController.fps.GetComponent<SwimmingController>().inWater
                             && Time.time - playerData.lastHit >
                             15 //Таймер начала восстановления маны после удара по игроку(сек.)
                            );
    }

    public static Transform FindTransform(Transform parent, string name)
    {
        // Depth-first search that checks the parent itself first and returns the first match, or
        // null when none is found.
        if (parent.name == name) return parent;
        for (var i = 0; i < parent.childCount; i++)
        {
            var ct = FindTransform(parent.GetChild(i), name);
            if (ct)
                return ct;
        }

        return null;
    }
}
