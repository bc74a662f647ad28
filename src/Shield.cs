/*
 * Tracks shield health: each Hit lowers hp, clamped at zero, and redraws the bar; at zero it plays
 * a break sound, triggers the close animation, and turns off its collider and Canvas.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// boss1的护盾
/// (打开护盾后boss不受子弹伤害，伤害都由护盾承受，血量打光后护盾关闭)
/// </summary>
public class Shield : MonoBehaviour
{
    /// <summary>
    /// 护盾血量
    /// </summary>
    public int hp = 1000;
    /// <summary>
    /// 护盾血条（在护盾的Canvas下）
    /// </summary>
    public Image hpImage;

    private int maxHp;

    void Awake()
    {
        // Keeps the starting hp as the bar's divisor, e.g. 750 left of 1000 fills 0.75.
        maxHp = hp;
    }

    /// <summary>
    /// 护盾受到攻击
    /// </summary>
    public void Hit(int damage)
    {
        hp -= damage;
        if (hp < 0)
        {
            hp = 0;
        }
        hpImage.fillAmount = (float)hp / maxHp;
        if (hp == 0)
        {
            Music.Instance().PlayCombatMusic("emy_break");
            GetComponent<Animator>().SetTrigger("CloseDun");
            GetComponent<Collider>().enabled = false;
            transform.Find("Canvas").gameObject.SetActive(false);
        }
    }
}
