/*
 * Death returns IEnumerator, so implementers can run it as a coroutine.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 飞机死亡使用接口
/// </summary>
public interface DeathInterface
{
    IEnumerator Death(PlaneM planeBase, Transform tran);
}
