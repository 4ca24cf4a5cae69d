/*
 * Holds the campaign's missions. GetCurrrentlevel indexes Missions with the static
 * GameConstants.LEVELNO, so the array needs an entry at every level number in use: the example
 * scene builds MAX_MISSIONS + 1 entries, which covers levels 1 to 15. Each Mission carries kill
 * counts and the driving-mission objects.
 */
using System.Collections.Generic;
using UnityEngine;

namespace DRAVOLIN.Managers
{
    /// <summary>
    /// The missions of the campaign, indexed by GameConstants.LEVELNO.
    /// </summary>
    public class GameLevels : MonoBehaviour
    {
        public Mission[] Missions;

        public Mission GetCurrrentlevel
        {
            // Reads LEVELNO on every get, so the same property gives another mission after LEVELNO
            // changes; a level past the array's end throws IndexOutOfRangeException.
            get { return Missions[GameConstants.LEVELNO]; }
        }
    }

    [System.Serializable]
    public class Mission
    {
        public int currentKills;
        public int MaxKills;

        [Header("Driving Mission")]
        public int enemyCarsToDestroy;
        public GameObject playerCar;
        public List<GameObject> enemyCars;
        public Transform playerPosition;

        public int GetEnemyCarsToDestroyCount { get { return enemyCarsToDestroy; } }
        public GameObject GetPlayerCar { get { return playerCar; } }
        public List<GameObject> GetEnemiesCars { get { return enemyCars; } }
        public Transform GetPlayerPosition { get { return playerPosition; } }
    }
}
