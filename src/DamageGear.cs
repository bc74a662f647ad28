using UnityEngine;

/// <summary>
/// 机关的伤害
/// (主角碰到机关时受到伤害，受伤后的无敌时间内不再受伤)
/// </summary>
public class DamageGear : MonoBehaviour
{
    /// <summary>
    /// 伤害值（由关卡的机关表设置）
    /// </summary>
    public int damage;

    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PresentPlayer._Instance.Hit(damage);
        }
    }
}
