/*
 * Loading scene that loads the scene named in LoadLevel.sceneName half a second after Start.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// 加载界面
/// </summary>
public class Loading : MonoBehaviour {

    public static Loading Instance;

    public void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        StartCoroutine(load());
    }

    /// <summary>
    /// 稍等片刻后读取目标场景
    /// </summary>
    IEnumerator load()
    {
        // The delay keeps the loading screen up for at least half a second before the scene
        // switch.
        yield return new WaitForSeconds(0.5f);
        SceneManager.LoadScene(LoadLevel.sceneName);
    }
}
