using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 封面界面
/// </summary>
public class StartHUD : MonoBehaviour {

    public static StartHUD Instance;

    /// <summary>
    /// 提示框父物体
    /// </summary>
    public Transform parent;

    /// <summary>
    /// 兑换码面板
    /// </summary>
    public GameObject duihuanPanel;
    public InputField duihuanInput;

    public void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 打开兑换码面板
    /// </summary>
    public void openDuihuan()
    {
        Music.Instance().playSound(0);
        duihuanInput.text = string.Empty;
        duihuanPanel.SetActive(true);
    }

    /// <summary>
    /// 兑换
    /// </summary>
    public void duihuan()
    {
        Music.Instance().playSound(0);
        StartCoroutine(MyHttp.Instance.GetCdkKey(duihuanInput.text));
    }

    /// <summary>
    /// 关闭兑换码面板
    /// </summary>
    public void closeDuihuan()
    {
        duihuanPanel.SetActive(false);
    }
}
