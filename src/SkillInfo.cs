using UnityEngine;
using System.Collections.Generic;
public class SkillInfo  {
    //技能ID
    public int id;
    //技能名字
    public string name;
    //技能战斗力
    public int number;
    //技能蓄力时间
    public int xuLiTime;
    //生成技能子弹的位置
    public List<Vector3> pos;
}
