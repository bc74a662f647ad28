using UnityEngine;

public class LevelBean
{
    /// <summary>
    /// 星星数量
    /// </summary>
    public int star = 0;

    /// <summary>
    ///  0 没挑战  1挑战获得 2 已领取
    /// </summary>
    public int starYX = 0;
}
