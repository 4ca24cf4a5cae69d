namespace HeistGame
{
    /// <summary>
    /// Persistent singleton holding the player's XP, saved under the XP key; every 1000 XP is a
    /// level.
    /// </summary>
    public class EXPManager : SavedSingleton<EXPManager, int>
    {
        public int XP;

        protected override string Key { get { return "XP"; } }
        protected override int Data { get { return XP; } set { XP = value; } }

        /// <summary>
        /// Players start at level 1.
        /// </summary>
        public int CurrentLevel
        {
            get { return 1 + XP / 1000; }
        }

        public void AddXP(int amount)
        {
            XP += amount;
        }

        public void SaveXPManager()
        {
            SaveDBData();
        }
    }
}
