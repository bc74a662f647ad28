public enum PlanType
{
    AERIAL,//空中单位
    FLOOR,//地面单位
    OTHER,
}
public enum PlaneCamp
{
    PLAYER,
    ENEMY,
    OTHER,
}

public enum BulletType
{
    Player,//玩家子弹
    Enemy,//敌人子弹
    EnemyCanDestroy,//可被消除的敌人子弹
}
//子弹对象运动前状态
public enum BulletPre
{
    None,//无操作
    Stop,//静止
    Falling,//受重力影响
    FallingTime,//重力影响指定时间后自动转None
}

public enum PlaneMoveType
{
    PATH,
    GENERAL,//随机移动
    ELITE,//精英怪移动
}
