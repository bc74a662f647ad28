/*
 * EndRampage is a coroutine body whose timer defaults to 6 when omitted.
 */
using System.Collections;

/// <summary>
/// 飞机狂暴使用接口
/// </summary>
public interface RampageInterface
{
    void Rampage(PlaneM planeBase);
    IEnumerator EndRampage(int timer = 6);
}
