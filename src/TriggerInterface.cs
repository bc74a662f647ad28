using UnityEngine;

/// <summary>
/// 飞机触发id使用接口
/// </summary>
public interface TriggerInterface
{
    void TriggerEnter(PlaneM planeBase, GameObject other);
}
