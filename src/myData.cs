using UnityEngine;
public class MyData : MonoBehaviour {
	public static string gameVer="1.7",
    gameCid="10002",
	gameUid="9",
	merchant = "0",
    myUid="devuser";

    #region Physics tag

    /// <summary>
    /// 角色
    /// </summary>
    public const string Tag_Player = "Player";

    /// <summary>
    /// 敌人
    /// </summary>
    public const string Tag_Enemy = "Enemy";

    /// <summary>
    /// 部件
    /// </summary>
    public const string Tag_Organ = "Organ";

    /// <summary>
    /// 地图
    /// </summary>
    public const string Tag_Map = "Map";

    /// <summary>
    /// 武器
    /// </summary>
    public const string Tag_Weapon = "Weapon";

    /// <summary>
    /// 玩家的攻击
    /// </summary>
    public const string Tag_PlayerAttack = "PlayerAttack";

    /// <summary>
    /// 子弹
    /// </summary>
    public const string Tag_Bullet = "Bullet";

    /// <summary>
    /// 盾
    /// </summary>
    public const string Tag_Shield = "Shield";

    /// <summary>
    /// 边缘
    /// </summary>
    public const string Tag_Bound = "Bound";

    /// <summary>
    /// 玩家碰撞体
    /// </summary>
    public const string Tag_PlayerCollision = "PlayerCollision";

    /// <summary>
    /// 障碍
    /// </summary>
    public const string Tag_Obstacle = "Obstacle";
    #endregion

    /// <summary>
    /// 获取层id.
    /// </summary>
    /// <param name="layerName">Layer name.</param>
    public static int getLayerID(string layerName) {
        return LayerMask.NameToLayer(layerName);
    }

}
