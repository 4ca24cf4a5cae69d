// The example's scenes: each builds a screen's objects with their Inspector values, as the game's
// scene would. Art is a blank placeholder named after its field.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CoverShooter;
using DRAVOLIN.Managers;
using HeistGame;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds each example scene in code. Engine.building is set while a builder runs, so nothing made
/// here gets Awake until it returns. After that, active roots are woken in creation order, each
/// before its children. The order in which objects are made is therefore the Awake order among
/// roots and the Start and Update order throughout.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Has to match the keys Register adds; Program prints these as the usage choices.
    /// </summary>
    public static readonly string[] Names = { "CharacterSelection", "gameplay", "inventory", "safeHouse" };

    /// <summary>
    /// Indexer assignment overwrites entries, so registering again does no harm.
    /// </summary>
    public static void Register()
    {
        Engine.Scenes["CharacterSelection"] = CharacterSelectionScene;
        Engine.Scenes["gameplay"] = Gameplay;
        Engine.Scenes["inventory"] = InventoryScene;
        Engine.Scenes["safeHouse"] = SafeHouse;
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // A null or destroyed parent leaves the object a root, and a later scene load destroys
        // roots unless they are kept.
        if (parent) go.transform.SetParent(parent.transform);
        // An inactive object and all its children are left out of ActiveObjects, the screen dump
        // and clicks, and they aren't woken at load.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new() =>
        Obj(name, parent, active).AddComponent<T>();

    /// <summary>
    /// Every call makes a new Sprite, so two fields given the same name still hold distinct
    /// sprites.
    /// </summary>
    static Sprite Art(string name) => new Sprite(name);

    /// <summary>An Inspector value of a private [SerializeField].</summary>
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    static void CharacterSelectionScene()
    {
        // Each character's two images are children of the screen object, and both start on their
        // unselected art.
        var screen = Add<CharacterSelection>("CharacterSelection");
        screen.characters = Enumerable.Range(1, 3).Select(i => new CharacterSelection.Character
        {
            character = Add<Image>("Character" + i, screen.gameObject),
            characterBG = Add<Image>("Character" + i + "BG", screen.gameObject),
            selectedImage = Art("selectedImage" + i),
            unselectedImage = Art("unselectedImage" + i),
            BGSelected = Art("BGSelected"),
            BGUnselected = Art("BGUnselected"),
        }).ToArray();
        foreach (var c in screen.characters)
        {
            c.character.sprite = c.unselectedImage;
            c.characterBG.sprite = c.BGUnselected;
        }
        // The Next button starts hidden.
        screen.nextBtn = Obj("NextButton", screen.gameObject, false);
    }

    /// <summary>
    /// Ownership comes from price and level: a level above 1 starts locked, and a free gun starts
    /// bought and selected. iconIndex equals the ID, so IDs 0 to 7 index the eight icons and models
    /// of the inventory scene. Carbine (price 0, level 1) starts unlocked, bought and selected;
    /// Shotgun (1500, level 1) unlocked but not bought; SMG (level 2) locked.
    /// </summary>
    static Weapon Gun(int id, string name, int price, int level, float damage, float fireRate, float clip, float force, bool auto) =>
        new Weapon
        {
            ID = id, name = name, price = price, req_level = level, iconIndex = id,
            isLocked = level > 1, isBought = price == 0, isSelected = price == 0,
            stats = new WeaponStats { bulletDamage = damage, FireRate = fireRate, gunClipSize = clip, bulletForce = force, bulletDistance = 100, hasAutoFire = auto },
        };

    /// <summary>The loadout and the gun catalogue: primary IDs 0 to 4, side arms 5 to 7.</summary>
    static InventoryManager Guns()
    {
        // Loadout IDs 0 and 5 are the two free guns, the only ones Gun marks as selected.
        Add<WeaponLoadOutManager>("WeaponLoadOutManager").weaponLoadout = new WeaponLoadout { primaryWeaponID = 0, secondaryWeaponID = 5 };
        var inventory = Add<InventoryManager>("InventoryManager");
        inventory.primary_weapons = new[]
        {
            Gun(0, "Carbine", 0, 1, 20, 8, 12, 300, true),
            Gun(1, "Shotgun", 1500, 1, 45, 2, 6, 800, false),
            Gun(2, "SMG", 3000, 2, 15, 15, 20, 200, true),
            Gun(3, "Assault Rifle", 6000, 3, 30, 10, 18, 500, true),
            Gun(4, "Sniper", 12000, 4, 50, 1, 5, 1000, false),
        };
        inventory.secondary_weapons = new[]
        {
            Gun(5, "Pistol", 0, 1, 15, 4, 8, 200, false),
            Gun(6, "Revolver", 2000, 2, 35, 2, 6, 600, false),
            Gun(7, "Machine Pistol", 5000, 3, 12, 12, 15, 150, true),
        };
        return inventory;
    }

    /// <summary>
    /// GameManager's public references are assigned here before any Awake, and its private fields
    /// through Set.
    /// </summary>
    static void Gameplay()
    {
        var canvas = Obj("Canvas");
        var gm = Add<GameManager>("GameManager");
        var mail = gm.gameObject.AddComponent<mMailMessenger>();
        // SendEmail builds its mailto link from these two values, escaping the subject.
        mail.email = "feedback@example.com";
        mail.subject = "Feedback";
        gm.gameObject.AddComponent<AudioSource>().clip = new AudioClip("GamePlaySound");
        gm.ButtonClickAudioSource = Add<AudioSource>("ButtonPress");
        gm.player1 = Add<CharacterHealth>("player1").gameObject;
        gm.player2 = Add<CharacterHealth>("player2").gameObject;
        // mRewardedVideo.Revive invokes onRevive, so a rewarded revive puts both players back at
        // 100 health.
        gm.onRevive.AddListener(() => { gm.player1.GetComponent<CharacterHealth>().Health = 100; gm.player2.GetComponent<CharacterHealth>().Health = 100; });
        gm.camAim = Add<ThirdPersonCamera>("Camera");
        gm.PlayerControls = Obj("PlayerControls", canvas);
        gm.shootButton = Add<Button>("ShootButton", gm.PlayerControls).gameObject;
        gm.SKIPButton = Add<Button>("SKIPButton", canvas).gameObject;
        gm.ObjectiveDLG = Obj("ObjectiveDLG", canvas);
        gm.ObjectiveText = Add<Text>("ObjectiveText", gm.ObjectiveDLG);
        gm.ObjectiveText.gameObject.AddComponent<AudioSource>().clip = new AudioClip("typeclip");
        gm.PauseDLG = Obj("PauseDLG", canvas);
        gm.LevelCompleteDLG = Obj("LevelCompleteDLG", canvas);
        gm.NextButton = Add<Button>("NextButton", gm.LevelCompleteDLG).gameObject;
        gm.HomeButton = Add<Button>("HomeButton", gm.LevelCompleteDLG, false).gameObject;
        gm.LevelFailDLG = Obj("LevelFailDLG", canvas);
        gm.MiniMap = Obj("MiniMap", canvas);
        gm.RateUSDLG = Obj("RateUSDLG", canvas);
        // The five rating stars start hidden under the rating dialog.
        gm.RateStarts = Enumerable.Range(1, 5).Select(i => Add<Image>("Star" + i, gm.RateUSDLG, false).gameObject).ToArray();
        gm.RateButton = Add<Button>("RateButton", gm.RateUSDLG);
        gm.Loading = Obj("Loading", canvas);
        gm.RevivePanel = Obj("RevivePanel", canvas);
        gm.indicatorCanvas = Obj("IndicatorCanvas");
        gm.headshotCount = Add<Text>("HeadshotCount", canvas);
        gm.FadePanel = Add<Image>("FadePanel", canvas);
        gm.FadePanel.color = new Color(0, 0, 0);
        // The reward panel starts hidden, so its five gun images stay outside the active hierarchy
        // until it is shown.
        gm.GunRewardPanel = Obj("GunRewardPanel", canvas, false);
        gm.GunImages = Enumerable.Range(0, 5).Select(i => Add<Image>("GunImage" + i, gm.GunRewardPanel).gameObject).ToArray();
        gm.WaitBeforeLF = 2;
        gm.WaitBeforeLC = 2;

        // The driving canvas starts inactive, so its UiController gets no Awake at load and
        // UiController.instance isn't set by this load.
        var rccCanvas = Obj("RCCCanvas", null, false);
        Add<UiController>("UiController", rccCanvas).targetText = Add<Text>("CarsLeft", rccCanvas);
        var playerCar = Obj("PlayerCar", null, false);
        var enemyCars = Enumerable.Range(1, 3).Select(i => Obj("EnemyCar" + i, null, false)).ToList();
        var spawn = Obj("PlayerCarSpawn").transform;
        spawn.position = new Vector3(10, 0, 5);
        var levels = Add<GameLevels>("GameLevels");
        // GameLevels indexes by LEVELNO, which starts at 1, so MAX_MISSIONS + 1 entries keep
        // levels 1 to 15 in range. Every mission shares the same car objects, enemy list and spawn
        // point.
        levels.Missions = Enumerable.Range(0, GameConstants.MAX_MISSIONS + 1).Select(i => new Mission
        {
            MaxKills = 10, enemyCarsToDestroy = 3, playerCar = playerCar, enemyCars = enemyCars, playerPosition = spawn,
        }).ToArray();
        // Set finds only non-public instance fields declared on GameManager's own type, not
        // private fields of a base class. For a name it can't find, GetField returns null and
        // SetValue throws NullReferenceException.
        Set(gm, "gameLevel", levels);
        Set(gm, "tpsObjects", new List<GameObject> { Obj("TPSController") });
        // The same rccCanvas is also passed as the rccCanvas field below.
        Set(gm, "rccControllerObjects", new List<GameObject> { Obj("RCCController", null, false), rccCanvas });
        Set(gm, "mainCanvas", canvas);
        Set(gm, "rccCanvas", rccCanvas);

        // Both set their static instances in Awake. mRewardedVideo's revive path then goes through
        // AdsPlugin.Instance.
        Add<AdsPlugin>("AdsPlugin");
        Add<mRewardedVideo>("RewardedVideo");
        // Made last, so these managers wake after everything above.
        Player();
        Guns();
    }

    /// <summary>The player's cash, heist counts and XP.</summary>
    static void Player()
    {
        // The 5000 lasts only on a run whose PlayerStats save flag is unset; Awake then saves it.
        // Otherwise Awake loads the saved stats over it. If another PlayerStatsManager already
        // holds the instance, this one destroys itself instead.
        Add<PlayerStatsManager>("PlayerStatsManager").playerStats.offShoreAccount = 5000;
        Add<EXPManager>("EXPManager");
    }

    static void InventoryScene()
    {
        // Made first, so these managers are the first roots woken.
        Player();
        var inventory = Guns();
        Add<AudioSource>("BtnClick");
        var canvas = Obj("Canvas");
        inventory.Offshore_Account = Add<Text>("OffshoreAccount", canvas);
        inventory.weaponTypeSelectorImage = Add<Image>("WeaponTypeSelector", canvas);
        inventory.primarySelectedImage = Art("primarySelectedImage");
        inventory.secondarySelectedImage = Art("secondarySelectedImage");
        inventory.weaponLocked = Art("weaponLocked");
        inventory.weaponUnlocked_NotBought = Art("weaponUnlocked_NotBought");
        inventory.weaponBought_NotSelected = Art("weaponBought_NotSelected");
        inventory.weaponSelected = Art("weaponSelected");
        inventory.inventoryIcons = Enumerable.Range(0, 8).Select(i => Art("inventoryIcon" + i)).ToArray();
        inventory.DisplayIcons = Enumerable.Range(0, 8).Select(i => Art("DisplayIcon" + i)).ToArray();

        var stats = Obj("StatsPanel", canvas);
        inventory.mainGunImage = Add<Image>("MainGunImage", stats);
        inventory.Name = Add<Text>("Name", stats);
        inventory.damageValue = Add<Text>("DamageValue", stats);
        inventory.damageBar = Add<Image>("DamageBar", stats);
        inventory.fireRateValue = Add<Text>("FireRateValue", stats);
        inventory.fireRateBar = Add<Image>("FireRateBar", stats);
        inventory.rangeValue = Add<Text>("ClipValue", stats);
        inventory.rangeBar = Add<Image>("ClipBar", stats);
        inventory.powerValue = Add<Text>("PowerValue", stats);
        inventory.powerBar = Add<Image>("PowerBar", stats);
        inventory.autoFire = Add<Image>("AutoFire", stats);
        var models = Obj("GunsModels");
        // One inactive model per gun ID, 0 to 7.
        inventory.GunsModels = Enumerable.Range(0, 8).Select(i => Obj("GunModel" + i, models, false)).ToArray();

        // The buy and select buttons, the cash dialog and the loading screen all start hidden.
        inventory.weaponBuyBtn = Add<Button>("BuyButton", canvas, false).gameObject;
        inventory.weaponSelectBtn = Add<Button>("SelectButton", canvas, false).gameObject;
        inventory.NotEnoughCashDialogue = Obj("NotEnoughCashDialogue", canvas, false);
        inventory.Loading = Obj("Loading", canvas, false);
        inventory.verticleScrollList = Obj("WeaponList", canvas);

        // The prefab is an asset, kept out of sight under an inactive holder.
        var row = Add<WeaponUI_Btn>("WeaponRow", Obj("Prefabs", null, false));
        // The button's Image sits on the row object itself; the other images and texts are its
        // children.
        row.btnImage = row.gameObject.AddComponent<Image>();
        row.GunImage = Add<Image>("GunImage", row.gameObject);
        row.lockImage = Add<Image>("Lock", row.gameObject);
        row.price = Add<Text>("Price", row.gameObject);
        row.levelRequired = Add<Text>("LevelRequired", row.gameObject);
        inventory.WeaponUIPrefab = row.gameObject;
    }

    static Heist Job(string statement, string[] objectives, float bonus, Difficulty difficulty, int xp, int cash, StoreCategory store, int mapIndex) =>
        new Heist { missionStatement = statement, subObjectives = objectives, bonusFactor = bonus, difficulty = difficulty, XP = xp, cashOut = cash, storeCategory = store, MapIndex = mapIndex };

    static void SafeHouse()
    {
        // These four heists seed the save only when the Heists flag is unset; later runs load the
        // save instead. Their MapIndex values 0, 2, 3 and 4 skip 1. The bank job's four
        // sub-objectives fill all four objective texts of the job panel.
        Add<HeistManager>("HeistManager").heistDB = new HeistDB
        {
            heistsList = new List<Heist>
            {
                Job("Empty the jewellery store's safe", new[] { "Cut the alarm", "Open the safe", "Reach the van" }, 1.25f, Difficulty.Easy, 500, 20000, StoreCategory.JewelleryStore, 0),
                Job("Take the watch collection", new[] { "Smash the cases", "Escape" }, 1.5f, Difficulty.Medium, 800, 35000, StoreCategory.WatchStore, 2),
                Job("Lift the statue", new[] { "Find the statue" }, 1.75f, Difficulty.Hard, 1200, 50000, StoreCategory.StatueStore, 3),
                Job("Rob the central bank", new[] { "Take the manager", "Drill the vault", "Carry the gold", "Fight out" }, 2f, Difficulty.Brutal, 2500, 120000, StoreCategory.Bank, 4),
            },
        };
        Add<GameSceneManager>("GameSceneManager");
        Add<DebugManager>("DebugManager");
        var building = Add<GenerateLight>("Building");
        // This Renderer is what the screen dump prints as a lightmap index and scale-offset.
        building.gameObject.AddComponent<Renderer>();
        building.index = 1;
        building.x = 0.5f;
        building.y = 0.5f;
        building.tx = 0.25f;

        // The job panel starts hidden, and every pin holds it as JobPanel.
        var panel = Add<JobPanel>("JobPanel", null, false);
        panel.MissionStatement = Add<Text>("MissionStatement", panel.gameObject);
        panel.objectives = Enumerable.Range(1, 4).Select(i => Add<Text>("Objective" + i, panel.gameObject)).ToArray();
        panel.DayRate = Add<Text>("DayRate", panel.gameObject);
        panel.Difficulty = Add<Text>("Difficulty", panel.gameObject);
        panel.EXP = Add<Text>("EXP", panel.gameObject);
        panel.ContractPay = Add<Text>("ContractPay", panel.gameObject);
        panel.SceneToLoad = "street_02_JewelleryStore_final";
        panel.loadingScreen = Obj("LoadingScreen", null, false);

        // The pins are made, and so start, before the map, whose AssignHeist then gives them their
        // difficulty colours.
        string[] places = { "Downtown", "Harbour", "Old Town", "Museum Row", "Financial District" };
        var pins = new List<MapHeistLocation>();
        for (int i = 0; i < places.Length; i++)
        {
            // Every pin has children with the same names, and the hidden panel's Difficulty text
            // isn't counted. So "Difficulty#3" reaches the third pin's.
            var pin = Add<MapHeistLocation>("Pin" + i);
            pin.locationName = places[i];
            pin.JobPanel = panel.gameObject;
            Add<Text>("Difficulty", pin.gameObject);
            Add<Text>("Cash", pin.gameObject);
            Add<Text>("Location", pin.gameObject);
            Add<Image>("Emphasizer", Add<Button>("Btn", pin.gameObject).gameObject);
            pins.Add(pin);
        }
        var map = Add<MapHeistLocationManager>("Map");
        // Reparenting makes the pins the map's children. At load the map is woken before its pins,
        // while Start still follows creation order, pins first.
        pins.ForEach(pin => pin.transform.SetParent(map.transform));
    }
}
