namespace HeistGame
{
    /// <summary>
    /// Persistent singleton holding the heists still on offer, saved under the Heists key, and the
    /// heist chosen on the map.
    /// </summary>
    public class HeistManager : SavedSingleton<HeistManager, HeistDB>
    {
        public HeistDB heistDB;
        public Heist currentHeist;

        protected override string Key { get { return "Heists"; } }
        protected override HeistDB Data { get { return heistDB; } set { heistDB = value; } }

        public void SetCurrentHeist(Heist heist)
        {
            currentHeist = heist;
        }
    }
}
