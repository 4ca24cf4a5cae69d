namespace DRAVOLIN.Managers
{
    /// <summary>
    /// Level and session state shared between scenes, and the PlayerPrefs keys that go with it.
    /// </summary>
    public static class GameConstants
    {
        public const string PACKAGE_NAME = "com.example.heistgame";
        public const string DemoPref = "DemoPref";
        public const string LevelNoPref = "LevelNoPref";
        /// <summary>
        /// The last level's number; the analytics chapters run to level 15.
        /// </summary>
        public const int MAX_MISSIONS = 15;

        public static int LEVELNO = 1;
        public static bool isGameOver;
        public static bool isGameStarted;
        public static bool DemoMissionPlaying;
    }

    public enum FailReason { PlayerKilled, TimeOver, CivilianKilled }

    public enum FadeType { In, Out, Auto }
}
