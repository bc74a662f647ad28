/*
 * Both members are coroutine bodies; EndShapeshifting takes a float timer.
 */
using System.Collections;

/// <summary>
/// 飞机变身使用接口
/// </summary>
public interface ShapeshiftingInterFace
{
    IEnumerator Shapeshifting(PlaneM planeBase);
    IEnumerator EndShapeshifting(float timer);
}
