/*
 * Whatever loads this scene must first store the target scene's name under that key.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 加载场景：读取要加载的场景名称并加载它
/// </summary>
public class GameLoading : MonoBehaviour
{
    void Start()
    {
        SceneManager.LoadScene(GamePlayerPrefs.GetString(GameData.KeyLoadingSceneName));
    }
}
