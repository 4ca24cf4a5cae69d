using UnityEngine;

using BayatGames.SaveGameFree;

namespace HeistGame
{
    /// <summary>
    /// Persistent singleton holding the player's cash and heist counts, saved under the PlayerStats
    /// key.
    /// </summary>
    public class PlayerStatsManager : MonoBehaviour, IContentIO
    {
        public static PlayerStatsManager instance;
        public PlayerStats playerStats;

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
            this.LoadOrSeed("PlayerStatsDBInitialized");
        }

        #region ESSENTIAL_FUNCTION
        public void ClearDBData()
        {
            SaveGame.Delete("PlayerStats");
            PlayerPrefs.SetInt("PlayerStatsDBInitialized", 0);
        }

        public void LoadDBData()
        {
            playerStats = SaveGame.Load<PlayerStats>("PlayerStats");
        }

        public void SaveDBData()
        {
            SaveGame.Save<PlayerStats>("PlayerStats", playerStats);
        }
        #endregion
    }

    [System.Serializable]
    public class PlayerStats
    {
        public int offShoreAccount;
        public int heistAttempts;
        public int heistFails;
        public int heistCompletes;
    }
}
