/*
 * Swings this object's z rotation between 90 and 0 degrees at 3 degrees per frame: toward 0 while
 * isShow is set, back toward 90 otherwise. It also passes plane part changes and a looping
 * bullet-level demo on to PresentPlayer. Update reads and writes the clamped Z property, so the
 * swing stops exactly at either end. Awake publishes the instance through _Instance for other
 * scripts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
public class PlaneUIManage : MonoBehaviour
{
    public float z=90;//当前z轴的角度
    /// <summary>
    /// 当前z轴的角度
    /// </summary>
    public float Z
    {
        get
        {
            return z;
        }

        set
        {
            // Clamps writes into 0..90. At Z = 2, Update's Z -= 3 gives -1, which is stored as 0,
            // so the next frame's Z > 0 test fails and rotation stops.
            if (value > 90)
            {
                value = 90;
            }
            else if (value < 0)
            {
                value = 0;
            }
            z = value;
        }
    }
    private static PlaneUIManage _instance;
    public static PlaneUIManage _Instance
    {
        get
        {
            return _instance;
        }
    }//单例
    public Camera planeCamera;//摄像机用户显示移动
    public bool isShow;//是否在z轴吧飞机显示在摄像机可以照到的范围内
    private PresentPlayer player;//角色
    public Transform showItemEnemy;//当前显示物品的敌人
    void Awake()
    {
        _instance = this;
        player = PresentPlayer._Instance;
    }
    private void Update()
    {
        if (isShow)
        {
            // A full swing from 90 to 0 takes 30 frames, so its speed follows the frame rate.
            // Rotation is only rewritten while the angle is still moving.
            if (Z > 0)
            {
                Z -= 3;
                transform.rotation=Quaternion.Euler(0,0,Z);
            }
        }
        else
        {
            if (Z < 90)
            {
                Z += 3;
                transform.rotation = Quaternion.Euler(0, 0, Z);
            }
        }
    }
    /// <summary>
    /// 更新飞机 2016年9月19日 14:51:23
    /// </summary>
    /// <param name="planeID">飞机ID</param>
    /// <param name="weapansID">武器ID</param>
    /// <param name="wingPlanID">机翼ID</param>
    public void AnewFormPlane(int planeID ,int weapansID,int wingPlanID)
    {
        // Shifts each zero-based ID by a fixed offset before handing it on; for example planeID 0
        // becomes 101 and weapansID 2 becomes 303.
        planeID += 101;
        weapansID += 301;
        wingPlanID += 501;
        PresentPlayer._Instance.AnewFormPlane(planeID, weapansID, wingPlanID);
    }
    //显示子弹等级变化
    public void ShowBullet()
    {
        StartCoroutine(BulletLevel());
    }
    //停止子弹等级变化
    public void EndBullet()
    {
        // Stops every coroutine on this component, which includes each BulletLevel loop started by
        // ShowBullet.
        StopAllCoroutines();
    }
    IEnumerator BulletLevel()
    {
        while(true)
        {
            // Steps the level up once per child of the first bullet node, then back down the same
            // number of times, 2 seconds apart. With 4 children one cycle takes 16 seconds and
            // repeats until EndBullet. childCount is read again on every pass.
            for(int i=0;i<PresentPlayer._Instance.BulletList[0].transform.childCount;i++)
            {
                yield return new WaitForSeconds(2);
                PresentPlayer._Instance.Level(1);
            }
            for(int i=0; i<PresentPlayer._Instance.BulletList[0].transform.childCount; i++)
            {
                yield return new WaitForSeconds(2);
                PresentPlayer._Instance.Level(-1);
            }
        }
    }
}
