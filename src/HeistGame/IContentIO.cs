using UnityEngine;

namespace HeistGame
{
    /// <summary>
    /// A persistent store of game content, saved through SaveGame.
    /// </summary>
    public interface IContentIO
    {
        void SaveDBData();
        void LoadDBData();
        void ClearDBData();
    }

    public static class ContentIO
    {
        /// <summary>
        /// On first run the Inspector values are saved and the flag set; later runs load the save.
        /// </summary>
        public static void LoadOrSeed(this IContentIO content, string initializedKey)
        {
            if (PlayerPrefs.GetInt(initializedKey, 0) != 0)
            {
                content.LoadDBData();
            }
            else
            {
                PlayerPrefs.SetInt(initializedKey, 1);
                PlayerPrefs.Save();
                content.SaveDBData();
            }
        }
    }
}
