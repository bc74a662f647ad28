/*
 * Chooses the rampage strategy for a craft: player ids 101 to 200 get RampagePlayer and every
 * other id gets OtherRampage, so the result is never null.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RampageManage
{
    /// <summary>
    /// 飞机暴走的策略生成
    /// </summary>
    /// <param name="plane"> 飞机数据 </param>
    /// <returns></returns>
    public RampageInterface RampageStrategy(PlaneInfo plane)
    {
        RampageInterface ri = null;
        #region 根据id来判定飞机暴走的策略2019-01-19要求要全部统一了只要进入暴走就播放一段动画
        if (plane.id >= 101 && plane.id <= 200)
        {
            ri = new RampagePlayer();
        }
        else
        {
            ri = new OtherRampage();
        }
        #endregion
        return ri;
    }
}
