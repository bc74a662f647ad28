using UnityEngine;

/// <summary>
/// 关卡控制
/// (关卡的暂停开关，关卡中的物体都读取它)
/// </summary>
public class LevelControl : MonoBehaviour
{
    public static LevelControl _Instance;

    /// <summary>
    /// 关卡是否暂停
    /// </summary>
    [HideInInspector]
    public bool isPause;

    void Awake()
    {
        _Instance = this;
    }
}
