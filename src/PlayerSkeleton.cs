using UnityEngine;

/// <summary>
/// 5号主角变身后的骨骼
/// (变身技能挂在这根骨骼上)
/// </summary>
public class PlayerSkeleton : MonoBehaviour
{
    public static PlayerSkeleton _Instance;

    /// <summary>
    /// 技能挂点
    /// </summary>
    public Transform Skeleton;

    void Awake()
    {
        _Instance = this;
    }
}
