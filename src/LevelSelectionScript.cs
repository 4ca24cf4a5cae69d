using UnityEngine;

/// <summary>
/// The level selection screen's state that gameplay resets.
/// </summary>
public class LevelSelectionScript : MonoBehaviour
{
    public static bool next;
}
