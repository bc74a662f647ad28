/*
 * Maps a player id to its transform strategy: 101 and 103 share Player1Shapeshifting, 102, 104 and
 * 105 each get their own, and any other id returns null.
 */
using UnityEngine;

/// <summary>
/// 飞机变身策略生成类
/// </summary>
public class ShapeshiftingManage
{
    /// <summary>
    /// 飞机变身的策略生成
    /// </summary>
    /// <param name="id"> 玩家id </param>
    /// <returns></returns>
    public ShapeshiftingInterFace ShapeshiftingStrategy(int id)
    {
        ShapeshiftingInterFace sif = null;
        if (id == 101||id ==103)
        {
            sif = new Player1Shapeshifting();
        }
        else if (id == 102)
        {
            sif = new Player2Shapeshifting();
        }
        else if(id == 104)
        {
            sif = new Player4Shapeshifting();
        }
        else if (id == 105)
        {
            sif = new Player5Shapeshifting();
        }
        return sif;
    }
}
