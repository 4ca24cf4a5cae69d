using UnityEngine;

/// <summary>
/// Scene-wide debug switches.
/// </summary>
public class DebugManager : MonoBehaviour
{
    public static DebugManager instance;
    public bool isUIDebugMode;

    void Awake()
    {
        instance = this;
    }
}
