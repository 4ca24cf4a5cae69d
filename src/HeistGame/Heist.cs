using System.Collections.Generic;

namespace HeistGame
{
    public enum Difficulty { Easy, Medium, Hard, Brutal }

    public enum StoreCategory { JewelleryStore, WatchStore, StatueStore, FoodCourt, DiamondShop, Bank }

    /// <summary>
    /// One job offered on the map; MapIndex names the pin that shows it.
    /// </summary>
    [System.Serializable]
    public class Heist
    {
        public string missionStatement;
        public string[] subObjectives;
        public float bonusFactor;
        public Difficulty difficulty;
        public int XP;
        public int cashOut;
        public StoreCategory storeCategory;
        public string location;
        public int MapIndex;
    }

    [System.Serializable]
    public class HeistDB
    {
        public List<Heist> heistsList = new List<Heist>();
    }
}
