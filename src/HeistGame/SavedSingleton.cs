using UnityEngine;

using BayatGames.SaveGameFree;

namespace HeistGame
{
    /// <summary>
    /// Persistent singleton whose Data is saved under Key, as WeaponLoadOutManager keeps the loadout:
    /// on first run the Inspector value is saved and the Key + "DBInitialized" flag set, later runs
    /// load the save.
    /// </summary>
    public abstract class SavedSingleton<T, TData> : MonoBehaviour, IContentIO where T : SavedSingleton<T, TData>
    {
        public static T instance;

        protected abstract string Key { get; }
        protected abstract TData Data { get; set; }

        private void Awake()
        {
            //For Singleton
            if (instance == null)
            {
                instance = (T)this;
            }
            else if (instance != this)
            {
                Destroy(gameObject);
                return;
            }
            DontDestroyOnLoad(gameObject);

            if (PlayerPrefs.GetInt(Key + "DBInitialized", 0) != 0)
            {
                LoadDBData();
            }
            else
            {
                PlayerPrefs.SetInt(Key + "DBInitialized", 1);
                PlayerPrefs.Save();
                SaveDBData();
            }
        }

        #region ESSENTIAL_FUNCTION
        /// <summary>
        /// Clearing the flag makes the next Awake reseed from the Inspector value.
        /// </summary>
        public void ClearDBData()
        {
            SaveGame.Delete(Key);
            PlayerPrefs.SetInt(Key + "DBInitialized", 0);
        }

        public void LoadDBData()
        {
            Data = SaveGame.Load<TData>(Key);
        }

        public void SaveDBData()
        {
            SaveGame.Save<TData>(Key, Data);
        }
        #endregion
    }
}
