/*
 * Rampage strategy for non-player craft that does nothing: EndRampage yields one frame and never
 * clears isRampage, so Level stays blocked once rampage starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class OtherRampage : RampageInterface
{
    /// <summary>
    /// 敌机的暴走方法（策略）
    /// </summary>
    public void Rampage(PlaneM planeB)
    {
    }

    /// <summary>
    /// 结束暴走的协成
    /// </summary>
    /// <param name="timer"> 暴走时间 </param>
    /// <returns></returns>
    public IEnumerator EndRampage(int timer = 6)
    {
        yield return null;
    }
}
