/*
 * Player rampage strategy: Rampage plays a combat sound and remembers the craft, and EndRampage
 * later clears the rampage and lowers the weapon level.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class RampagePlayer : RampageInterface
{
    private PlaneM planeBase;                       //玩家飞机控制基类
    private Transform tran;                         //玩家飞机的游戏对象

    /// <summary>
    /// 玩家飞机的暴走方法
    /// </summary>
    /// <param name="planeB"> 玩家飞机控制基类 </param>
    public void Rampage(PlaneM planeB)
    {
        // The craft is cached on the first call only; EndRampage needs Rampage to have run first.
        if (planeBase == null)
        {
            planeBase = planeB;
            tran = planeBase.transform;
        }
        Music.Instance().PlayCombatMusic("sd_go");
    }
    /// <summary>
    /// 结束暴走
    /// </summary>
    /// <param name="timer">结束暴走时间，默认为6，特殊情况设置为0</param>
    /// <returns></returns>
    public IEnumerator EndRampage(int timer = 6)
    {
        yield return new WaitForSeconds(timer);
        // isRampage must be cleared before Level, because Level ignores calls while rampaging;
        // Level(-1) then moves off the top pattern that triggered rampage.
        planeBase.isRampage = false;
        planeBase.Level(-1);

    }
}
