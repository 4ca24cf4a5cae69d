using UnityEngine;

namespace ExtendedUnityEngine
{
    public static class XDebug
    {
        /// <summary>
        /// Logs the tag and message in blue rich text.
        /// </summary>
        public static void LogBlue(string message, string tag)
        {
            Debug.Log("<color=blue>" + tag + " " + message + "</color>");
        }
    }
}
