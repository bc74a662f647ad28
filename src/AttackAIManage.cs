/*
 * Maps a plane id to a new attack-strategy object on each call, so every plane gets its own timers
 * and flags. Ids are tested range by range in a fixed order: 100 to 200, then 300 to 400, then 200
 * to 249, then 254 and 251. Anything else falls to NoneAtk.
 */
using UnityEngine;
public class AttackAIManage
{
    public AttackAIManage()
    {
    }
    /// <summary>
    /// An id inside a matched range with no listed case returns null, for example 106 or 200 in the
    /// first range, or 205 in the third. Ids 208 and 209 both get EnemyEliteAtk, and 252 reaches
    /// the final else and gets NoneAtk.
    /// </summary>
    public AttackAiInterface AttackStrategy(int id,PlaneMoveType atkType = PlaneMoveType.预留)
    {
        AttackAiInterface ai = null;
        //玩家
        if (id >= 100 && id <= 200)
        {
            if (id == 101)
            {
                ai = new Player1Atk();
            }
            else if (id == 102)
            {
                ai = new Player2Atk();
            }
            else if (id == 103)
            {
                ai = new Player3Atk();
            }
            else if (id == 104)
            {
                ai = new Player4Atk();
            }
            else if (id == 105)
            {
                ai = new Player5Atk();
            }
        }
        //僚机
        else if (id >= 300 && id <= 400)
        {
            ai = new NoneAtk();
        }
        //小怪及其他细分情况
        else if (id >= 200 && id < 250)
        {
            switch (id)
            {
                case 201:
                    ai = new ShieldAtk();
                    break;
                case 204:
                    ai = new EnemyBombAtk();
                    break;
                case 206:
                    ai = new NoneAtk();
                    break;
                case 207:
                    ai = new IntervalAtk();
                    break;
                case 208:
                    ai = new EnemyEliteAtk();
                    break;
                case 209:
                    ai = new EnemyEliteAtk();
                    break;
                case 210:
                    ai = new GroundAtk1();
                    break;
                case 211:
                    ai = new NoneAtk();
                    break;
                case 212:
                    ai = new OneAtk();
                    break;
            }
        }
        else if (id == 254)
        {
            // The cast gives the conditional operator a common type. The boss4Teaching strategy is
            // picked only while GameData.isteaching is set.
            ai = GameData.isteaching ? new boss4Teaching() as AttackAiInterface : new Boss4Atk();
        }

        else if (id == 251)
        {
            ai = new Boss1Atk();
        }
        //boss
        else
        {
            ai = new NoneAtk();
        }
        return ai;
    }
}
