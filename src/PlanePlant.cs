/*
 * Builds craft on demand for PlaneM. AssemblePlane picks a data table and prefab folder from the
 * id range, instantiates the model under the craft and returns a fresh PlaneInfo copy, so each
 * craft has its own hp. PlaneChange and WeapansPlus instantiate the transformed model and the
 * secondary weapons, and BulletPlus instantiates bullet-pattern roots from BulletManage.
 * Everything relies on the PlaneManage dictionaries already being loaded, and weapon placement
 * relies on PresentPlayer.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 本类作用：制作飞机
/// </summary>
public class PlanePlant
{
    /// <summary>
    /// 组装一架飞机
    /// </summary>
    /// <param name="id">根据对应的id拿到飞机的资源</param>
    /// <param name="tran"> 飞机的父体 </param>
    /// <returns></returns>
    public PlaneInfo AssemblePlane(int id, Transform tran)
    {
        PlaneInfo plane = null;
        GameObject obj=null;        //飞机的模型
        // Ranges are 100 to 199 for players, 200 to 249 for enemies and 250 to 299 for bosses. An
        // id outside them, or a missing key, leaves obj null, and Instantiate then throws.
        if (id >= 100 && id < 200)          //玩家
        {
            if (PlaneManage._Instance.playerPlaneDic.TryGetValue(id, out plane))
            {
                obj = Resources.Load<GameObject>("Prefabs/Plane/Player/" + plane.model);
            }
        }
        else if (id >= 200 && id < 250)      //敌机
        {
            // Enemy rows are keyed as id plus "_" plus GameData.guanID. Teaching mode uses the _00
            // rows, and try mode in Level003, Level005 and Level007 uses _333; try mode in any
            // other scene keeps the guanID key.
            string key = id + "_" + GameData.guanID;
            if (GameData.isteaching)
            {
                key = id + "_00";
            }
            else if (LevelManage._instance.isTry)
            {
                if (SceneManager.GetActiveScene().name == "Level003")
                {
                    key = id + "_333";
                }
                else if (SceneManager.GetActiveScene().name == "Level005")
                {
                    key = id + "_333";
                }
                else if (SceneManager.GetActiveScene().name == "Level007")
                {
                    key = id + "_333";
                }
            }
            else
            {
                key = id + "_" + GameData.guanID;
            }   
            // levelType 0 reads the enemy table and 1 reads the enemy-hero table; any other
            // levelType loads no model.
            if (PlaneManage._Instance.enemyPlaneDic.TryGetValue(key, out plane)&& GameData.levelType == 0)
            {
                obj = Resources.Load<GameObject>("Prefabs/Plane/Enemy/" + plane.model);
            }
            else if(PlaneManage._Instance.enemyHeroPlaneDic.TryGetValue(key, out plane) && GameData.levelType == 1)
            {
                    obj = Resources.Load<GameObject>("Prefabs/Plane/Enemy/" + plane.model);
            }
        }
        else if (id >= 250 && id < 300)     //Boss
        {
            string key = id + "_" + GameData.guanID;
            if (GameData.isteaching)
            {
                key = id + "_00";
            }
            else
            {
                key = id + "_" + GameData.guanID;
            }
            if (PlaneManage._Instance.bossPlaneDic.TryGetValue(key, out plane))
            {
                obj = Resources.Load<GameObject>("Prefabs/Plane/Enemy/" + plane.model);
            }

        }

        GameObject gam = UnityEngine.Object.Instantiate(obj);
        gam.transform.SetParent(tran);              //将模型放到飞机的父体中
        gam.transform.localPosition = Vector3.zero;        //飞机父体的坐标位置初始化为0
        // Stores the instantiated model as the craft's normalModel.
        tran.GetComponent<PlaneM>().normalModel = gam;
        PlaneInfo plan = new PlaneInfo();           //至此把具体的飞机类返回
        plan.id = plane.id;
        plan.name = plane.name;
        // Enemy and boss hp is scaled by PresentPlayer's EnemyFighting and truncated: base 500 at
        // 1.2 gives 600, which also becomes maxHp.
        if (plan.id >= 200 && plan.id <= 300)
        {
            plan.hp = (int)(plane.hp * PresentPlayer._Instance.EnemyFighting);
        }
        else
        {
            plan.hp = plane.hp;
        }
        plan.maxHp = plan.hp;
        plan.model = plane.model;
        plan.modelChange = plane.modelChange;
        plan.planeCamp = plane.planeCamp;
        for (int i = 0; i < plane.barrageList.Count; i++)
        {
            plan.barrageList.Add(plane.barrageList[i]);
        }
        for (int i = 0; i < plane.weapansList.Count; i++)
        {
            plan.weapansList.Add(plane.weapansList[i]);
        }
        plan.moveSpeed = plane.moveSpeed;
        plan.attack = plane.attack;
        plan.planType = plane.planType;
        plan.barrageChangeList = plane.barrageChangeList;
        plan.cd = plane.cd;
        // A row without loot has a null goodsID; it is replaced on the table entry by an empty
        // list so the copy loop can run.
        if (plane.goodsID == null)
        {
            plane.goodsID = new List<int>();
        }
        for (int i = 0; i < plane.goodsID.Count; i++)
        {
            plan.goodsID.Add(plane.goodsID[i]);
        }

        return plan;
    }

    /// <summary>
    /// 设置变身后的 飞机模型
    /// </summary>
    /// <param name="p"></param>
    public GameObject PlaneChange(PlaneInfo p, Transform tran)
    {
        GameObject gam = null;
        // The transformed model always comes from the player prefab folder.
        GameObject obj = Resources.Load<GameObject>("Prefabs/Plane/Player/" + p.modelChange);
        gam = UnityEngine.Object.Instantiate(obj);
        gam.transform.SetParent(tran);
        gam.transform.localPosition = new Vector3(0, 0, 0);
        Debug.Log("获取到当前飞机变身机甲，机甲名称为：" + p.modelChange);
        return gam;
    }

    /// <summary>
    /// 生成飞机的副武器
    /// </summary>
    /// <param name="ids"> 副武器id列表 </param>
    /// <param name="tran"> 制作副武器的父体 </param>
    /// <returns></returns>
    public List<GameObject> WeapansPlus(List<int> ids,Transform tran)
    {
        // Null or empty ids yield an empty list; ids without a weapons entry are skipped.
        if (ids == null || ids.Count <= 0)
        {
            return new List<GameObject>();
        }
        List<GameObject> weapanses = new List<GameObject>();
        for (int i = 0; i < ids.Count; i++)
        {
            GameObject weapansObj = null;
            WeapansInfo weapans = null;
            if (PlaneManage._Instance.weapansDic.TryGetValue(ids[i], out weapans))
            {
                GameObject obj = Resources.Load<GameObject>("Prefabs/Plane/Weapans/" + weapans.model);
                weapansObj = UnityEngine.Object.Instantiate(obj);
                WeapansPos(ids[i], weapansObj);
                Debug.Log("获取到当前飞机副武器，副武器id为：" + weapans.id);
                weapanses.Add(weapansObj);
            }
        }
        return weapanses;
    }

    /// <summary>
    /// 新加 副武器的位置设定
    /// </summary>
    /// <param name="id"> 副武器的id </param>
    /// <param name="obj"> 副武器的游戏物体 </param>
    public void WeapansPos(int id, GameObject obj)
    {
        string tranName = string.Empty;
        // Picks the mount bone from the current player id: 103 and 104 share one, and other ids
        // leave the name empty.
        if (PresentPlayer._Instance.plane.id == 101)
        {
            tranName = "Bone009";
        }
        else if(PresentPlayer._Instance.plane.id == 102)
        {
            tranName = "Bone012";
        }
        else if (PresentPlayer._Instance.plane.id == 103 || PresentPlayer._Instance.plane.id == 104)
        {
            tranName = "Bone013";
        }
        else if(PresentPlayer._Instance.plane.id == 105)
        {
            tranName = "Bone008";
        }
        // The weapon is attached at model(Clone)/model/bone/Weapans under the present player, with
        // local rotation and position zeroed and scale reset to one.
        obj.transform.SetParent(PresentPlayer._Instance.transform.Find(PresentPlayer._Instance.plane.model+"(Clone)").Find(PresentPlayer._Instance.plane.model).Find(tranName).Find("Weapans"));
        obj.transform.localRotation = Quaternion.Euler(0,0,0);
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// 生成弹幕
    /// </summary>
    /// <param name="ids"> 弹幕模式id列表 </param>
    /// <param name="tran"> 弹幕的父体 </param>
    /// <returns></returns>
    public List<GameObject> BulletPlus(List<int> ids,Transform tran)
    {
        List<GameObject> barrages = new List<GameObject>();
        for (int i = 0; i < ids.Count; i++)
        {
            // Id 0 marks an empty slot and is skipped, so the result can be shorter than ids, and
            // BulletList indices then no longer line up with barrageList.
            if (ids[i] == 0)
            {
                continue;
            }
            GameObject obj = PlaneManage._Instance.bulletMange.GainBullet(ids[i]);
            // Craft 212 carries its patterns on a nested bone of its model; all other craft parent
            // them to the craft root.
            if (tran.GetComponent<PlaneM>().plane.id == 212)
            {
                obj.transform.SetParent(tran.Find("Enemy12(Clone)").Find("Enemy12").Find("Bone005").Find("Dummy001").Find("Bone004").Find("bullet"));
            }
            else
            {
                obj.transform.SetParent(tran);
            }
            obj.transform.localPosition = Vector3.zero;
            obj.transform.localRotation = Quaternion.identity;
            barrages.Add(obj);
        }
        return barrages;
    }

}
