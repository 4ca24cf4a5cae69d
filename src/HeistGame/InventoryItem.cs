namespace HeistGame
{
    /// <summary>
    /// An item of the inventory with its price, the level it unlocks at and its ownership flags.
    /// </summary>
    [System.Serializable]
    public class InventoryItem
    {
        public int ID;
        public string name;
        public int price;
        public int req_level;
        public int iconIndex;
        public bool isLocked = true;
        public bool isBought;
        public bool isSelected;
    }
}
