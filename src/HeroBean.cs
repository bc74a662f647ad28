using UnityEngine;

public class HeroBean
{

    /// <summary>
    /// 等级
    /// </summary>
    public int lv = 0;
    /// <summary>
    /// 是否是新机甲
    /// </summary>
    public int isNew = 0;
    /// <summary>
    /// 是否解锁
    /// </summary>
    public int isLock = 0;
    /// <summary>
    /// 是否拥有
    /// </summary>
    public int yongyou = 0;
    /// <summary>
    /// 装备
    /// </summary>
    public int zhuangbei = 0;
}
