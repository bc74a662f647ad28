using UnityEngine;

/// <summary>
/// 僚机的发射器
/// </summary>
public class WingPlaneShooter : MonoBehaviour
{
    /// <summary>
    /// 每个弹道等级的武器（子物体）
    /// </summary>
    public GameObject[] weapons;
}
