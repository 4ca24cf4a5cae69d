using UnityEngine;

namespace mManagers
{
    /// <summary>
    /// Counts the headshots of the level being played.
    /// </summary>
    public class mHeadshotManager : MonoBehaviour
    {
        public static int headCount;
    }
}
