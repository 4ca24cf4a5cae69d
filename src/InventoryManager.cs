/*
 * Drives the weapon shop screen and stores the primary and secondary weapon arrays through
 * SaveGame. As a singleton, it loads the saved arrays in Awake, or saves the Inspector ones on
 * first run. In the inventory scene, Start fills the scroll list with primaries and shows the
 * loadout's primary weapon. Each list button calls the static GunBtnPress, which shows that
 * weapon's stats, model and Buy/Select buttons and keeps it in current_Weapon. BuyGun, SelectGun
 * and the debug actions then act on current_Weapon: they save, rebuild the list and press the
 * weapon again. IDs below 5 count as primary and IDs of 5 and above as secondary.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

using BayatGames.SaveGameFree;
using GameAnalyticsSDK;
using HeistGame;

public class InventoryManager: MonoBehaviour , IContentIO
{
    /// <summary>
    /// Set in Awake; the static press helpers reach every UI reference through this instance.
    /// </summary>
    public static InventoryManager instance;

    
    /// <summary>
    /// Awake replaces these with the saved copies once a save exists, so Inspector edits apply only
    /// before the first save or after ClearDBData.
    /// </summary>
    public Weapon [] primary_weapons;
    public Weapon [] secondary_weapons;

    /// <summary>
    /// Button backgrounds for the four states AdjustWeaponBtn picks between: locked, unlocked but
    /// not bought, bought but not selected, and selected.
    /// </summary>
    [Header("WeaponsUI")]
    public Sprite weaponLocked;
    public Sprite weaponUnlocked_NotBought;
    public Sprite weaponBought_NotSelected;
    public Sprite weaponSelected;
    /// <summary>
    /// ShowPrimaryWeapons and ShowSecondaryWeapons swap this between the two sprites below to mark
    /// which list is shown.
    /// </summary>
    public UnityEngine.UI.Image weaponTypeSelectorImage;
    public Sprite primarySelectedImage;
    public Sprite secondarySelectedImage;

    /// <summary>
    /// Readout for the pressed weapon, filled by UpdateTextFields and UpdateStatBars.
    /// </summary>
    [Header("WeaponUIStats")]
    public UnityEngine.UI.Image mainGunImage;
    public UnityEngine.UI.Text Name;
    public UnityEngine.UI.Text damageValue;
    public UnityEngine.UI.Text fireRateValue;
    public UnityEngine.UI.Text rangeValue;
    public UnityEngine.UI.Text powerValue;

    public UnityEngine.UI.Image damageBar;
    public UnityEngine.UI.Image fireRateBar;
    public UnityEngine.UI.Image rangeBar;
    public UnityEngine.UI.Image powerBar;
    public UnityEngine.UI.Image autoFire;

    

    /// <summary>
    /// Shared action buttons. GunBtnPress shows Buy only for an unlocked, unbought weapon and
    /// Select only for a bought, unselected one.
    /// </summary>
    public GameObject weaponBuyBtn;
    public GameObject weaponSelectBtn;

    /// <summary>
    /// Caps that turn raw stats into bar fill fractions, e.g. bulletDamage 25 over 50 fills the
    /// damage bar halfway.
    /// </summary>
    private int MaxDamageValue = 50;
    private int maxFireRate = 19;
    private int maxRangeValue = 1000;
    private int maxPowerValue = 1000;
    private int maxClipValue = 20;

    
    /// <summary>
    /// A weapon's iconIndex picks its small list icon from inventoryIcons and its large preview
    /// from DisplayIcons.
    /// </summary>
    [Header("Modules")]
    public Sprite[] inventoryIcons;
    public Sprite[] DisplayIcons;
    public GameObject WeaponUIPrefab;
    public GameObject verticleScrollList;
    public UnityEngine.UI.Text Offshore_Account;
    /// <summary>
    /// The weapon last shown by GunBtnPress. It is static so the static press path can set it, and
    /// the buy, select and debug actions all work on it.
    /// </summary>
    private static Weapon current_Weapon;

    //NotEnoughCashDialogue
    public GameObject NotEnoughCashDialogue;

    /// <summary>
    /// Overlay shown just before FirstTimeFollow starts a scene load.
    /// </summary>
    public GameObject Loading;
    /// <summary>
    /// Preview models indexed by iconIndex; AdjutMainGunImage turns on only the pressed weapon's
    /// model.
    /// </summary>
    public GameObject[] GunsModels;

    #region PRE_INITIALIZATIONS
    private void Awake()
    {
        //For Singleton
        if (instance == null)
        {
            instance = this;
        }
        else if (instance != this)
        {
            Destroy(gameObject);
        }

        // A nonzero flag means both arrays were saved before, so the saved copies are loaded;
        // otherwise the Inspector arrays are saved as the first copy.
        if (PlayerPrefs.GetInt("InventoryStatsDBInitialized", 0) != 0)
        {
            LoadDBData();
        }
        else
        {
            SetInventoryStatsDBInitState(true);
            SaveDBData();
        }
  
    }

    // Start is called before the first frame update
    void Start()
    {
        // Only the inventory scene builds the list and stat UI. current_Weapon is still seeded
        // below so the actions have a weapon to act on.
        if (SceneManager.GetActiveScene().name.Equals("inventory")==true)
        {
            UpdatePlayerCash();
            AddPrimaryWeaponsInScrollView();
            LoadSelectedGun();
        }
        // Needs WeaponLoadOutManager.instance with its loadout ready, because primaryWeaponID is
        // used directly as the index into primary_weapons.
        current_Weapon = primary_weapons[WeaponLoadOutManager.instance.weaponLoadout.primaryWeaponID];
    }


    /// <summary>
    /// Shows the offshore balance, and does nothing when no PlayerStatsManager exists.
    /// </summary>
    public void UpdatePlayerCash()
    {
        if (PlayerStatsManager.instance)
        {
           
            Offshore_Account.text = PlayerStatsManager.instance.playerStats.offShoreAccount.ToString();
           

        }
    }
    public void ClearScrollView()
    {
        if(verticleScrollList && verticleScrollList.transform.childCount > 0)
        {
            // Destroy only takes effect at the end of the frame, so childCount and the child order
            // stay fixed while this loop removes every old button.
            for (int i = 0; i < verticleScrollList.transform.childCount; i++)
            {
                Destroy(verticleScrollList.transform.GetChild(i).gameObject);
            }
        }
    }

    public void AddPrimaryWeaponsInScrollView()
    {
        ClearScrollView();

        // Checked after clearing, so scenes without a list return before anything is instantiated.
        if (verticleScrollList == null) { return; }

        Debug.Log("Loaded in scroll view"+ primary_weapons.Length);
        
        // Adds one button per primary weapon, in array order.
        for (int i = 0; i < primary_weapons.Length; i++)
        {
            GameObject weaponBtn = Instantiate(WeaponUIPrefab, verticleScrollList.transform);
            AdjustWeaponBtn(weaponBtn, primary_weapons[i]);
            
        }
    }

    public void AddSecondaryWeaponsInScrollView()
    {
        ClearScrollView();
        // Unlike the primary version, this has no null check, so verticleScrollList must be
        // assigned.
        for (int i = 0; i < secondary_weapons.Length; i++)
        {
            GameObject weaponBtn = Instantiate(WeaponUIPrefab, verticleScrollList.transform);
            AdjustWeaponBtn(weaponBtn, secondary_weapons[i]);
            Debug.Log("Here " + i + "Length is : " + secondary_weapons.Length);
        }
    }

    /// <summary>
    /// Styles one list button from the weapon's flags and also writes isSelected and isLocked back
    /// onto the weapon. It sets the shared Buy and Select buttons too, so whatever rebuilds the list
    /// sets them again for the current weapon.
    /// </summary>
    public void AdjustWeaponBtn(GameObject weaponBtn, Weapon weapon)
    {
        WeaponUI_Btn mBtn = weaponBtn.GetComponent<WeaponUI_Btn>();
        mBtn.price.text = ("$ " + weapon.price);
        mBtn.levelRequired.text = ("Level " + weapon.req_level);
        mBtn.refWeapon = weapon;
        // iconIndex must be a valid index into inventoryIcons.
        mBtn.GunImage.sprite = inventoryIcons[weapon.iconIndex];
        mBtn.GunImage.SetNativeSize();
        
        // Marks the weapon selected when its ID matches either loadout ID. This method only ever
        // sets the flag; SelectGun is where the other weapons' flags are cleared.
        if (WeaponLoadOutManager.instance)
        {
            if (weapon.ID.Equals(WeaponLoadOutManager.instance.weaponLoadout.primaryWeaponID))
                weapon.isSelected = true;

            if (weapon.ID.Equals(WeaponLoadOutManager.instance.weaponLoadout.secondaryWeaponID))
                weapon.isSelected = true;
        }

        // Unlocks once the player's level reaches req_level, e.g. level 3 unlocks a weapon that
        // needs 3; a lower level leaves the stored isLocked value unchanged.
        if (EXPManager.instance.CurrentLevel >= weapon.req_level)
        {
            weapon.isLocked = false;
        }
        Debug.Log("Checked");
        // The branches are checked in order: selected, bought but unselected, unlocked but
        // unbought, and locked. The price stays visible only in the last two.
        if(weapon.isSelected == true && weapon.isLocked == false && weapon.isBought == true) 
        {
             mBtn.lockImage.enabled = false;
             mBtn.levelRequired.enabled = false;
             mBtn.price.enabled = false;
             mBtn.btnImage.sprite = weaponSelected;
             weaponBuyBtn.SetActive(false);
             weaponSelectBtn.SetActive(false);
            Debug.Log("Checked2");
        }
        else if(weapon.isSelected == false && weapon.isLocked == false && weapon.isBought == true)    // unselected, unlocked but bought
        {
            mBtn.lockImage.enabled = false;
            mBtn.levelRequired.enabled = false;
            mBtn.price.enabled = false;
            mBtn.btnImage.sprite = weaponBought_NotSelected;
            weaponBuyBtn.SetActive(false);
            weaponSelectBtn.SetActive(true);
            Debug.Log("Checked3");
        }
        else if(weapon.isSelected == false && weapon.isLocked == false && weapon.isBought == false)
        {
            mBtn.lockImage.enabled = false;
            mBtn.levelRequired.enabled = false;
            mBtn.price.enabled = true;
            mBtn.btnImage.sprite = weaponUnlocked_NotBought;
            weaponBuyBtn.SetActive(false);
            weaponSelectBtn.SetActive(false);
            Debug.Log("Checked4");
        }
        else if(weapon.isLocked == true)
        {
            // Locked takes effect whatever isSelected or isBought hold, and shows the lock icon
            // with the level requirement.
            mBtn.lockImage.enabled = true;
            mBtn.levelRequired.enabled = true;
            mBtn.price.enabled = true;
            mBtn.btnImage.sprite = weaponLocked;
            weaponBuyBtn.SetActive(false);
            weaponSelectBtn.SetActive(false);
            Debug.Log("Checked5");
        }

    }

    #endregion

    #region GUN_BTN_SELECTION
    /// <summary>
    /// Each list button calls this. It is static so WeaponUI_Btn can reach it without a reference,
    /// and every UI element is reached through instance.
    /// </summary>
    public static void GunBtnPress(Weapon weapon)
    {

        UpdateTextFields(weapon);

        UpdateStatBars(weapon);

        AdjutMainGunImage(weapon);

        EvaluateBurstMode(weapon);

        
        // Uses the same state order as AdjustWeaponBtn, but here an unlocked, unbought weapon
        // shows Buy, and a selected one shows neither button.
        if (weapon.isSelected == true && weapon.isLocked == false && weapon.isBought == true)
        {
            instance.weaponBuyBtn.SetActive(false);
            instance.weaponSelectBtn.SetActive(false);
        }
        else if(weapon.isSelected == false && weapon.isLocked == false && weapon.isBought == true)    // unselected, unlocked but bought
        {
            instance.weaponBuyBtn.SetActive(false);
            instance.weaponSelectBtn.SetActive(true);
        }
        else if(weapon.isSelected == false && weapon.isLocked == false && weapon.isBought == false)
        {
            instance.weaponBuyBtn.SetActive(true);
            instance.weaponSelectBtn.SetActive(false);
        }
        else if(weapon.isLocked == true)
        {
            instance.weaponBuyBtn.SetActive(false);
            instance.weaponSelectBtn.SetActive(false);
        }

        // Stored last, so the buy, select and debug actions work on the weapon now on display.
        current_Weapon = weapon;
    }

    /// <summary>
    /// Each bar is the stat divided by its cap, e.g. FireRate 9.5 over 19 fills 0.5. fillAmount is
    /// clamped to 0..1, so stats above the cap show a full bar. The range bar uses gunClipSize over
    /// maxClipValue, so a clip of 10 fills it halfway.
    /// </summary>
    private static void UpdateStatBars(Weapon weapon)
    {

         instance.damageBar.fillAmount = (weapon.stats.bulletDamage / instance.MaxDamageValue);

         instance.fireRateBar.fillAmount = (weapon.stats.FireRate / instance.maxFireRate);

         instance.rangeBar.fillAmount = (weapon.stats.gunClipSize / instance.maxClipValue);
 
         instance.powerBar.fillAmount = (weapon.stats.bulletForce / instance.maxPowerValue);
    }

    /// <summary>
    /// The auto-fire icon is shown only for weapons with hasAutoFire set.
    /// </summary>
    private static void EvaluateBurstMode(Weapon weapon)
    {
        if(weapon.stats.hasAutoFire == true)
        {
            instance.autoFire.enabled = true;
        }
        else
        {
            instance.autoFire.enabled = false;
        }
    }

    private static void AdjutMainGunImage(Weapon weapon)
    {
        instance.mainGunImage.sprite = instance.DisplayIcons[weapon.iconIndex];
        instance.mainGunImage.SetNativeSize();

        // Every model is hidden first, so at most one stays active after a press.
        foreach(GameObject gun in instance.GunsModels)
        {
            gun.SetActive(false);
        }
        // An empty slot for this iconIndex leaves every model hidden.
        if( ( instance.GunsModels [ weapon.iconIndex ] ) != null)
        {
            instance.GunsModels[weapon.iconIndex].SetActive(true);
        }
    }

    private static void UpdateTextFields(Weapon weapon)
    {
        instance.Name.text = weapon.name.ToUpper();
        instance.damageValue.text = weapon.stats.bulletDamage.ToString();
        instance.fireRateValue.text = weapon.stats.FireRate.ToString();
        // The range text shows gunClipSize, the same value the range bar uses.
        instance.rangeValue.text = weapon.stats.gunClipSize.ToString();
        instance.powerValue.text = weapon.stats.bulletForce.ToString();
    }

    /// <summary>
    /// Marks every primary bought and unlocked without charging cash, then saves. It refreshes the
    /// list only when the displayed weapon is a primary, so a secondary list on screen is left as
    /// it is.
    /// </summary>
    public void BuyAllPrimaryGuns()
    {
        foreach(Weapon weapon in primary_weapons)
        {
            weapon.isBought = true;
            weapon.isLocked = false;
        }
        SaveDBData();
        if( current_Weapon.ID < 5 )
        {
            AddPrimaryWeaponsInScrollView();
            GunBtnPress(current_Weapon);
        }
        
    }

    /// <summary>
    /// Secondary counterpart; it refreshes only when the displayed weapon's ID is 5 or above.
    /// </summary>
    public void BuyAllSecondaryGuns()
    {
        foreach (Weapon weapon in secondary_weapons)
        {
            weapon.isBought = true;
            weapon.isLocked = false;
        }
        SaveDBData();
        if (current_Weapon.ID >= 5)
        {
            AddSecondaryWeaponsInScrollView();
            GunBtnPress(current_Weapon);
        }
    }



    public void BuyGun()
    {
        // Refuses when the price exceeds the balance. A price of 500 with exactly 500 in the
        // account goes through and leaves 0.
        if(current_Weapon.price > PlayerStatsManager.instance.playerStats.offShoreAccount)
        {
            Debug.Log("Cannont Buy");
            NotEnoughCashDialogue.SetActive(true);
            return;
        }
        

        // Cash is deducted and saved before the weapon is marked bought.
        PlayerStatsManager.instance.playerStats.offShoreAccount = 
            PlayerStatsManager.instance.playerStats.offShoreAccount - current_Weapon.price;
        PlayerStatsManager.instance.SaveDBData();
        UpdatePlayerCash();

        // Only the array for the weapon's slot is searched, e.g. ID 3 among primary_weapons and ID
        // 6 among secondary_weapons.
        if( current_Weapon.ID < 5 )
        {
            foreach (Weapon weapon in primary_weapons)
            {
                if(weapon.ID.Equals(current_Weapon.ID)) // Condition for cancelling Multibuy
                    weapon.isBought = true;
            }

            GameAnalytics.NewDesignEvent("Inventory:Primary_" + current_Weapon.name + "_Buy Clicked", 0f);
        }
        else if (current_Weapon.ID >= 5)
        {
            foreach (Weapon weapon in secondary_weapons)
            {
                if (weapon.ID.Equals(current_Weapon.ID))
                    weapon.isBought = true;
            }

            GameAnalytics.NewDesignEvent("Inventory:Side Arm_" + current_Weapon.name + "_Buy Clicked", 0f);
        }
        // After saving, rebuilds that slot's list and presses the weapon again so Select replaces
        // Buy.
        SaveDBData();

        // TO update the UI
        if( current_Weapon.ID < 5 )
        {
            AddPrimaryWeaponsInScrollView();
        }
        else if (current_Weapon.ID >= 5)
        {
            AddSecondaryWeaponsInScrollView();
        }

        GunBtnPress(current_Weapon);

    }

    /// <summary>
    /// Shows the loadout's primary weapon, using primaryWeaponID as the array index; needs
    /// WeaponLoadOutManager.instance.
    /// </summary>
    public void LoadSelectedGun()
    {
        GunBtnPress(primary_weapons [ WeaponLoadOutManager.instance.weaponLoadout.primaryWeaponID ]);
    }

    /// <summary>
    /// Puts the displayed weapon into the loadout slot its ID belongs to, makes it the only
    /// selected weapon in that array, and saves both the loadout and the inventory.
    /// </summary>
    public void SelectGun()
    {
        if (current_Weapon.ID < 5)
        {
            // The loadout store and the weapon arrays are saved separately, so both saves below
            // keep them in step.
            WeaponLoadOutManager.instance.weaponLoadout.primaryWeaponID = current_Weapon.ID;
            WeaponLoadOutManager.instance.primaryWeapon = current_Weapon;
            WeaponLoadOutManager.instance.SaveDBData();


            // TO make onlt one weapon selected 
            for (int i = 0; i < primary_weapons.Length; i++)
            {
                if( primary_weapons [ i ].ID.Equals( current_Weapon.ID ) )
                {
                    primary_weapons [ i ].isSelected = true;
                }
                else
                {
                    primary_weapons [ i ].isSelected = false;
                }
            }

            instance.SaveDBData();
            // Rebuilding and re-pressing moves the selected sprite to this weapon and hides the
            // Select button.
            AddPrimaryWeaponsInScrollView();
            GunBtnPress(current_Weapon);

            GameAnalytics.NewDesignEvent("Inventory:Primary_" + current_Weapon.name + "_Selected", 0f);

        }
        else if (current_Weapon.ID >= 5)
        {
            WeaponLoadOutManager.instance.weaponLoadout.secondaryWeaponID = current_Weapon.ID;
            WeaponLoadOutManager.instance.secondaryWeapon = current_Weapon;
            WeaponLoadOutManager.instance.SaveDBData();

            // Only the secondary flags change here, so the selected primary keeps its mark.
            for (int i = 0; i < secondary_weapons.Length; i++)
            {
                if( secondary_weapons [ i ].ID.Equals( current_Weapon.ID ) )
                {
                    secondary_weapons [ i ].isSelected = true;
                }
                else
                {
                    secondary_weapons [ i ].isSelected = false;
                }
            }

            instance.SaveDBData();
            AddSecondaryWeaponsInScrollView();
            GunBtnPress(current_Weapon);

            GameAnalytics.NewDesignEvent("Inventory:Side Arm_" + current_Weapon.name + "_Selected", 0f);
        }

        
    }

    /// <summary>
    /// Switches the list to primaries and presses the first weapon flagged selected. If none is
    /// flagged, the stat panel keeps the previous weapon.
    /// </summary>
    public void ShowPrimaryWeapons()
    {
        weaponTypeSelectorImage.sprite = primarySelectedImage;
        AddPrimaryWeaponsInScrollView();
        foreach(Weapon weapon in primary_weapons)
        {
            if(weapon.isSelected == true)
            {
                GunBtnPress(weapon);
                break;
            }
        }

        GameAnalytics.NewDesignEvent("UI_Navigation:Inventory:Primary_Weapon_Selected", 0f);

    }

    /// <summary>
    /// Secondary counterpart of ShowPrimaryWeapons.
    /// </summary>
    public void ShowSecondaryWeapons()
    {
        weaponTypeSelectorImage.sprite = secondarySelectedImage;
        AddSecondaryWeaponsInScrollView();
        foreach (Weapon weapon in secondary_weapons)
        {
            if (weapon.isSelected == true)
            {
                GunBtnPress(weapon);
                break;
            }
                
        }

        GameAnalytics.NewDesignEvent("UI_Navigation:Inventory:Secondary_Weapon_Selected", 0f);
    }



    #endregion

    #region INVENTROY_DB_OPERATIONS

    private void SetInventoryStatsDBInitState(bool isInitialized)
    {
        if (isInitialized)
        {
            PlayerPrefs.SetInt("InventoryStatsDBInitialized", 1);
        }
        else
        {
            PlayerPrefs.SetInt("InventoryStatsDBInitialized", 0);
        }

        PlayerPrefs.Save();
    }
    /// <summary>
    /// Writes both arrays and sets the flag, so the next Awake loads them instead of the Inspector
    /// values.
    /// </summary>
    public void SaveDBData()
    {
        SavePrimaryWeapons();
        SaveSecondaryWeapons();
        SetInventoryStatsDBInitState(true);
    }

    public void SavePrimaryWeapons()
    {
        SaveGame.Save <Weapon[] >( "inventoryStatsPrimary_db" , primary_weapons );
    }

    public void SaveSecondaryWeapons()
    {
        SaveGame.Save<Weapon[]>("inventoryStatsSecondary_db", secondary_weapons);
    }

    /// <summary>
    /// Replaces both arrays with the saved copies; Awake calls this only when the flag shows a save
    /// exists.
    /// </summary>
    public void LoadDBData()
    {
        LoadPrimaryWeapons();
        LoadSecondaryWeapons();
    }

    public void LoadPrimaryWeapons()
    {
        primary_weapons = SaveGame.Load<Weapon[]>("inventoryStatsPrimary_db");
    }

    public void LoadSecondaryWeapons()
    {
        secondary_weapons = SaveGame.Load<Weapon[]>("inventoryStatsSecondary_db");
    }

    /// <summary>
    /// Deletes both saves and clears the flag, so the next Awake saves the Inspector arrays again.
    /// </summary>
    public void ClearDBData()
    {
        SaveGame.Delete("inventoryStatsSecondary_db");
        SaveGame.Delete("inventoryStatsPrimary_db");
        SetInventoryStatsDBInitState(false);
    }
    #endregion

    #region DEBUG_METHODS
    /// <summary>
    /// Debug action: adds 100000 to the balance, saves it, then refreshes the cash text, the
    /// current list and the displayed weapon.
    /// </summary>
    public void AddCash()
    {
        PlayerStatsManager.instance.playerStats.offShoreAccount =
            PlayerStatsManager.instance.playerStats.offShoreAccount + 100000;
        PlayerStatsManager.instance.SaveDBData();

        UpdatePlayerCash();
        if (current_Weapon.ID < 5)
        {
            AddPrimaryWeaponsInScrollView();
        }
        else if (current_Weapon.ID >= 5)
        {
            AddSecondaryWeaponsInScrollView();
        }
        GunBtnPress(current_Weapon);
    }

    /// <summary>
    /// Debug action: grants 1000 XP and saves it, then rebuilds the list so weapons whose req_level
    /// is now reached become unlocked.
    /// </summary>
    public void LevelUP()
    {
        EXPManager.instance.AddXP(1000);
        EXPManager.instance.SaveXPManager();

        if (current_Weapon.ID < 5)
        {
            AddPrimaryWeaponsInScrollView();
        }
        else if (current_Weapon.ID >= 5)
        {
            AddSecondaryWeaponsInScrollView();
        }
        GunBtnPress(current_Weapon);


    }
    #endregion


    /// <summary>
    /// GetInt returns 0 for a missing key, so the first call goes to LevelSelection and later calls
    /// go to safeHouse. LoadScene finishes on the next frame, so the flag set after it is still
    /// written.
    /// </summary>
    public void FirstTimeFollow()
    {
        if(PlayerPrefs.GetInt("FirstTimeFllow") != 1)
        {
            Loading.SetActive(true);
            SceneManager.LoadScene("LevelSelection");
            PlayerPrefs.SetInt("FirstTimeFllow", 1);
        }
        else
        {
            Loading.SetActive(true);
            SceneManager.LoadScene("safeHouse");
        }    
    }





}
