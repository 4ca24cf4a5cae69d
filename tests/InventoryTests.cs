/*
 * Exercises the weapon inventory screen: row sprites, gun details and stat bars, buying against
 * the offshore cash balance, equipping, switching between the primary and secondary lists, and the
 * debug buttons. Tests load the inventory scene and click handlers named "Object.Method", or
 * "WeaponRow(Clone)#place.Method" for a single row. They then check both the live singletons and
 * what SaveGame.Load returns under keys such as "PlayerStats", "LoadOut" and
 * "inventoryStatsPrimary_db". NewRun separates steps where saved progress must carry over or be
 * cleared.
 */
using BayatGames.SaveGameFree;
using HeistGame;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class InventoryTests : GameTest
{
    static InventoryManager Inventory => InventoryManager.instance;
    static int Cash => PlayerStatsManager.instance.playerStats.offShoreAccount;
    /// <summary>
    /// Rows are counted from 1. Place 2 is primary_weapons[1], the shotgun, as the buy tests show.
    /// </summary>
    static string RowLook(int place) => Find("WeaponRow(Clone)", place).GetComponent<Image>().sprite.name;
    static bool Shown(string name) => Find(name) != null;

    /// <summary>The inventory with row `place` of the list tapped.</summary>
    static void Tap(int place)
    {
        Load("inventory");
        Click("WeaponRow(Clone)#" + place + ".SetGun");
    }

    [Fact]
    public void Job12_OpenTheInventory()
    {
        Load("inventory");
        // Every test starts from a balance of 5000 with the carbine in row 1 equipped.
        Assert.Equal("5000", TextOf("OffshoreAccount"));
        Assert.Equal(5, Find("WeaponList").transform.childCount);
        Assert.Equal("weaponSelected", RowLook(1));
        Assert.Equal("weaponUnlocked_NotBought", RowLook(2));
        Assert.Equal("weaponLocked", RowLook(3));
        // The price and level requirement are read from row 3, which starts locked.
        Assert.Equal("$ 3000", TextOf("Price", 3));
        Assert.Equal("Level 2", TextOf("LevelRequired", 3));
        Assert.True(Find("Lock", 3).GetComponent<Image>().enabled);
        Assert.Equal("CARBINE", TextOf("Name"));
    }

    [Fact]
    public void Job13_LookAtAGun()
    {
        Tap(2);
        Assert.Equal(new[] { "SHOTGUN", "45", "2", "6", "800" },
            new[] { TextOf("Name"), TextOf("DamageValue"), TextOf("FireRateValue"), TextOf("ClipValue"), TextOf("PowerValue") });
        // Fill amounts are compared to three decimal places.
        Assert.Equal(0.9f, Inventory.damageBar.fillAmount, 3);
        Assert.Equal(0.3f, Inventory.rangeBar.fillAmount, 3);
        Assert.False(Inventory.autoFire.enabled);
        Assert.Equal("DisplayIcon1", Inventory.mainGunImage.sprite.name);
        Assert.True(Shown("GunModel1") && !Shown("GunModel0"));
        Assert.True(Shown("BuyButton") && !Shown("SelectButton"));
        // A single tap plays the button sound exactly once.
        Assert.Equal(1, Find("BtnClick").GetComponent<AudioSource>().playCount);
    }

    [Fact]
    public void TheEquippedOrALockedGunOffersNeitherBuyNorSelect()
    {
        Tap(3);
        // The locked row 3 and the equipped row 1 both show neither button.
        Assert.False(Shown("BuyButton") || Shown("SelectButton"));
        Click("WeaponRow(Clone)#1.SetGun");
        Assert.False(Shown("BuyButton") || Shown("SelectButton"));
        Assert.True(Inventory.autoFire.enabled);
    }

    [Fact]
    public void Job14_SwitchLists()
    {
        Load("inventory");
        Click("InventoryManager.ShowSecondaryWeapons");
        Assert.Equal("secondarySelectedImage", Inventory.weaponTypeSelectorImage.sprite.name);
        Assert.Equal(3, Find("WeaponList").transform.childCount);
        Assert.Equal("PISTOL", TextOf("Name"));

        Click("InventoryManager.ShowPrimaryWeapons");
        Assert.Equal("primarySelectedImage", Inventory.weaponTypeSelectorImage.sprite.name);
        Assert.Equal(5, Find("WeaponList").transform.childCount);
        Assert.Equal("CARBINE", TextOf("Name"));
    }

    [Fact]
    public void Job15_BuyAGun()
    {
        Tap(2);
        Click("InventoryManager.BuyGun");
        // 5000 - 1500 = 3500, so the shotgun costs 1500. The boundary test below confirms this
        // price.
        Assert.Equal("3500", TextOf("OffshoreAccount"));
        Assert.Equal(3500, SaveGame.Load<PlayerStats>("PlayerStats").offShoreAccount);
        Assert.True(SaveGame.Load<Weapon[]>("inventoryStatsPrimary_db")[1].isBought);
        Assert.Equal("weaponBought_NotSelected", RowLook(2));
        Assert.True(Shown("SelectButton") && !Shown("BuyButton"));
    }

    [Fact]
    public void AGunCostingExactlyTheCashIsBoughtAndOneCostingMoreIsNot()
    {
        Tap(2);
        // At 1499 the purchase fails, shows the dialogue and leaves the cash untouched. At exactly
        // 1500 it succeeds and leaves 0, so buying needs cash of at least the price.
        PlayerStatsManager.instance.playerStats.offShoreAccount = 1499;
        Click("InventoryManager.BuyGun");
        Assert.True(Shown("NotEnoughCashDialogue"));
        Assert.False(Inventory.primary_weapons[1].isBought);
        Assert.Equal(1499, Cash);

        PlayerStatsManager.instance.playerStats.offShoreAccount = 1500;
        Click("InventoryManager.BuyGun");
        Assert.True(Inventory.primary_weapons[1].isBought);
        Assert.Equal(0, Cash);
    }

    [Fact]
    public void Job16_EquipAGun()
    {
        Tap(2);
        Click("InventoryManager.BuyGun");
        Click("InventoryManager.SelectGun");
        // The shotgun is saved as primary ID 1, which equals its index in the primary list.
        Assert.Equal(1, SaveGame.Load<WeaponLoadout>("LoadOut").primaryWeaponID);
        Assert.Equal("Shotgun", WeaponLoadOutManager.instance.primaryWeapon.name);
        Weapon[] saved = SaveGame.Load<Weapon[]>("inventoryStatsPrimary_db");
        Assert.True(saved[1].isSelected);
        Assert.False(saved[0].isSelected);
        Assert.Equal("weaponSelected", RowLook(2));
        Assert.Equal("weaponBought_NotSelected", RowLook(1));
    }

    [Fact]
    public void ASideArmIsEquippedAsTheSideArm()
    {
        Load("inventory");
        Click("InventoryManager.ShowSecondaryWeapons");
        Click("InventoryManager.BuyAllSecondaryGuns");
        Click("WeaponRow(Clone)#2.SetGun");
        Click("InventoryManager.SelectGun");
        // Secondary row 2 is saved as ID 6, so secondary IDs are not list indices. Equipping it
        // leaves primaryWeaponID at 0 and the carbine still selected.
        Assert.Equal(6, SaveGame.Load<WeaponLoadout>("LoadOut").secondaryWeaponID);
        Assert.Equal(0, WeaponLoadOutManager.instance.weaponLoadout.primaryWeaponID);
        Assert.False(Inventory.secondary_weapons[0].isSelected);
        Assert.True(Inventory.primary_weapons[0].isSelected);
    }

    [Fact]
    public void Job17_BuyAll()
    {
        Load("inventory");
        Click("InventoryManager.BuyAllPrimaryGuns");
        Click("InventoryManager.BuyAllSecondaryGuns");
        // Buy-all marks every weapon as bought and unlocked, including those above the current
        // level.
        Assert.All(SaveGame.Load<Weapon[]>("inventoryStatsPrimary_db"), w => Assert.True(w.isBought && !w.isLocked));
        Assert.All(SaveGame.Load<Weapon[]>("inventoryStatsSecondary_db"), w => Assert.True(w.isBought && !w.isLocked));
        // Row 5 exists only in the five-row primary list, so buying the secondaries does not
        // switch the list shown.
        Assert.Equal("weaponBought_NotSelected", RowLook(5));
    }

    [Fact]
    public void Job18_SavedProgressAndClearing()
    {
        Tap(2);
        Click("InventoryManager.BuyGun");
        Click("InventoryManager.SelectGun");
        // LevelUP raises the XP to 1000, which the next run reads back.
        Click("InventoryManager.LevelUP");
        NewRun();
        Load("inventory");
        Assert.Equal("3500", TextOf("OffshoreAccount"));
        Assert.Equal("weaponSelected", RowLook(2));
        Assert.Equal("SHOTGUN", TextOf("Name"));
        Assert.Equal(1000, EXPManager.instance.XP);

        // After both ClearDBData calls and a new run, the carbine is shown again and the shotgun
        // row is back to unbought.
        Click("InventoryManager.ClearDBData");
        Click("WeaponLoadOutManager.ClearDBData");
        NewRun();
        Load("inventory");
        Assert.Equal("CARBINE", TextOf("Name"));
        Assert.False(Inventory.primary_weapons[1].isBought);
        Assert.Equal("weaponUnlocked_NotBought", RowLook(2));
    }

    [Fact]
    public void Job19_DebugButtons()
    {
        Load("inventory");
        Click("InventoryManager.AddCash");
        // 5000 + 100000 = 105000. The new balance is both displayed and saved.
        Assert.Equal("105000", TextOf("OffshoreAccount"));
        Assert.Equal(105000, SaveGame.Load<PlayerStats>("PlayerStats").offShoreAccount);

        Click("InventoryManager.LevelUP");
        Assert.Equal(1000, SaveGame.Load<int>("XP"));
        // At 1000 XP, row 3 unlocks while row 4 stays locked.
        Assert.Equal("weaponUnlocked_NotBought", RowLook(3));
        Assert.Equal("weaponLocked", RowLook(4));
    }

    [Fact]
    public void Job20_Continue()
    {
        Load("inventory");
        // The first press goes to LevelSelection and the second, after a reload, goes to
        // safeHouse. The first visit is therefore remembered across scene loads.
        Click("InventoryManager.FirstTimeFollow");
        Assert.True(Reported("Scene loaded: LevelSelection"));
        Load("inventory");
        Click("InventoryManager.FirstTimeFollow");
        Assert.True(Reported("Scene loaded: safeHouse"));
    }
}
