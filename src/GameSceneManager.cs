using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loads scenes in the background.
/// </summary>
public class GameSceneManager : MonoBehaviour
{
    public static GameSceneManager instance;

    void Awake()
    {
        instance = this;
    }

    public void LoadSceneAsync(string sceneName)
    {
        SceneManager.LoadSceneAsync(sceneName);
    }
}
