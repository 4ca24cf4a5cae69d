using UnityEngine;

using BayatGames.SaveGameFree;

namespace HeistGame
{
    /// <summary>
    /// Persistent singleton holding the heists still on offer, saved under the HeistDB key, and the
    /// heist chosen on the map.
    /// </summary>
    public class HeistManager : MonoBehaviour, IContentIO
    {
        public static HeistManager instance;
        public HeistDB heistDB;
        public Heist currentHeist;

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
            this.LoadOrSeed("HeistDBInitialized");
        }

        public void SetCurrentHeist(Heist heist)
        {
            currentHeist = heist;
        }

        #region ESSENTIAL_FUNCTION
        public void ClearDBData()
        {
            SaveGame.Delete("HeistDB");
            PlayerPrefs.SetInt("HeistDBInitialized", 0);
        }

        public void LoadDBData()
        {
            heistDB = SaveGame.Load<HeistDB>("HeistDB");
        }

        public void SaveDBData()
        {
            SaveGame.Save<HeistDB>("HeistDB", heistDB);
        }
        #endregion
    }
}
