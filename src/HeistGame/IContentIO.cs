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
}
