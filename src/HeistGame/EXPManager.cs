using UnityEngine;

using BayatGames.SaveGameFree;

namespace HeistGame
{
    /// <summary>
    /// Persistent singleton holding the player's XP, saved under the XP key; every 1000 XP is a
    /// level.
    /// </summary>
    public class EXPManager : MonoBehaviour, IContentIO
    {
        public static EXPManager instance;
        public int XP;

        /// <summary>
        /// Players start at level 1.
        /// </summary>
        public int CurrentLevel
        {
            get { return 1 + XP / 1000; }
        }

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
                return;
            }
            DontDestroyOnLoad(gameObject);
            this.LoadOrSeed("XPDBInitialized");
        }

        public void AddXP(int amount)
        {
            XP += amount;
        }

        public void SaveXPManager()
        {
            SaveDBData();
        }

        #region ESSENTIAL_FUNCTION
        public void ClearDBData()
        {
            SaveGame.Delete("XP");
            PlayerPrefs.SetInt("XPDBInitialized", 0);
        }

        public void LoadDBData()
        {
            XP = SaveGame.Load<int>("XP");
        }

        public void SaveDBData()
        {
            SaveGame.Save<int>("XP", XP);
        }
        #endregion
    }
}
