namespace HeistGame
{
    /// <summary>
    /// Persistent singleton holding the player's cash and heist counts, saved under the PlayerStats
    /// key.
    /// </summary>
    public class PlayerStatsManager : SavedSingleton<PlayerStatsManager, PlayerStats>
    {
        public PlayerStats playerStats;

        protected override string Key { get { return "PlayerStats"; } }
        protected override PlayerStats Data { get { return playerStats; } set { playerStats = value; } }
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
