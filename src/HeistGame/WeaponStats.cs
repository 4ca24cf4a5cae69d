/*
 * Pairs an inventory item with its combat figures, which InventoryManager reads to fill the weapon
 * stat texts and bars.
 */
using UnityEngine;

namespace HeistGame
{
    [System.Serializable]
    public class Weapon : InventoryItem
    {
       public WeaponStats stats;
    }

    [System.Serializable]
    public class WeaponStats
    {
        public bool hasAutoFire;
        public float FireRate;
        public float bulletDistance;
        public float bulletForce;
        public float bulletDamage;
        public float gunClipSize;
    }
}
