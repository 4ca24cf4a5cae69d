/*
 * Keeps the player's chosen primary and secondary weapon IDs in a singleton that survives scene
 * loads, and stores them through SaveGame under the "LoadOut" key. Awake either loads the stored
 * loadout or, on first run, sets the PlayerPrefs flag and saves the Inspector values. Start then
 * turns both IDs into Weapon objects from InventoryManager's arrays, so InventoryManager.instance
 * and its loaded arrays must exist by then.
 */
using UnityEngine;

using BayatGames.SaveGameFree;

namespace HeistGame
{
    public class WeaponLoadOutManager : MonoBehaviour , IContentIO
    {
        public static WeaponLoadOutManager instance;
        public WeaponLoadout weaponLoadout;
        public Weapon primaryWeapon;
        public Weapon secondaryWeapon;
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
            DontDestroyOnLoad(gameObject);


            // A nonzero flag means a loadout was saved earlier, so it replaces the Inspector
            // values; with no flag, the Inspector loadout becomes the first saved copy.
            if (PlayerPrefs.GetInt("LoadOutDBInitialized", 0) != 0)
            {
                LoadDBData();
            }
            else
            {
                SetLoadOutDBInitState(true);
                SaveDBData();
            }

        }


        // Start is called before the first frame update
        void Start()
        {
            
            Debug.Log("primaryWeaponID:" + weaponLoadout.primaryWeaponID);

            primaryWeapon = InventoryManager.instance.primary_weapons[weaponLoadout.primaryWeaponID];
            // Secondary IDs sit 5 above their array position, so ID 5 gives secondary_weapons[0]
            // and ID 7 gives secondary_weapons[2].
            secondaryWeapon = InventoryManager.instance.secondary_weapons[weaponLoadout.secondaryWeaponID-5];
        }


        #region ESSENTIAL_FUNCTION
        
        private void SetLoadOutDBInitState(bool isInitialized)
        {
            if (isInitialized)
            {
                PlayerPrefs.SetInt("LoadOutDBInitialized", 1);
            }
            else
            {
                PlayerPrefs.SetInt("LoadOutDBInitialized", 0);
            }

            PlayerPrefs.Save();
        }
        /// <summary>
        /// Clearing the flag makes the next Awake reseed from the Inspector loadout.
        /// </summary>
        public void ClearDBData()
        {
            SaveGame.Delete("LoadOut");
            SetLoadOutDBInitState(false);
        }

        public void LoadDBData()
        {
            weaponLoadout = SaveGame.Load<WeaponLoadout>("LoadOut");
        }
        public void SaveDBData()
        {
            SaveGame.Save<WeaponLoadout>("LoadOut", weaponLoadout);
        }

        #endregion

    }


    

    [System.Serializable]
    public class WeaponLoadout
    {
        public int primaryWeaponID;
        /// <summary>
        /// Starts at 5, the first ID that InventoryManager treats as secondary; it maps to
        /// secondary_weapons[0].
        /// </summary>
        public int secondaryWeaponID=5;
    }
}
