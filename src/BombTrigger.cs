using UnityEngine;

/// <summary>
/// 自爆怪爆炸的伤害范围
/// </summary>
public class BombTrigger : MonoBehaviour
{
    /// <summary>
    /// 爆炸伤害（自爆怪的攻击力）
    /// </summary>
    public int damage;

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            PresentPlayer._Instance.Hit(damage);
        }
    }
}
