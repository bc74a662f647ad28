/*
 * Handles a kill by adding the score to the HUD, then spawning each listed item from
 * Prefabs/Item/Item_<id> scattered around the death position. Ids with no prefab are skipped,
 * ground units make their items bounce, and boss drops spread wider and start absorbing toward the
 * player.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 掉落管理
/// (飞机死亡时加分，并在死亡位置生成它携带的道具)
/// </summary>
public class ItemManager : MonoBehaviour
{
    public static ItemManager Instance;

    void Awake()
    {
        Instance = this;
    }

    /// <summary>
    /// 掉落
    /// </summary>
    /// <param name="goodsID">道具id列表，道具预制体为 Prefabs/Item/Item_id</param>
    /// <param name="pos">死亡位置</param>
    /// <param name="score">得分</param>
    /// <param name="value">1为地面单位：道具弹跳</param>
    /// <param name="isBoss">boss掉落的道具散得更开，并自动吸向主角</param>
    public void Spawn(List<int> goodsID, Vector3 pos, int score, int value, bool isBoss)
    {
        GameHUD.Instance.setFenshu(score);
        // Scatter half-width: each item lands within ±0.5 of pos on x and y, or ±1.5 for a boss,
        // with z unchanged.
        float range = isBoss ? 1.5f : 0.5f;
        for (int i = 0; i < goodsID.Count; i++)
        {
            GameObject prefab = Resources.Load<GameObject>("Prefabs/Item/Item_" + goodsID[i]);
            if (prefab == null)
            {
                continue;
            }
            Vector3 offset = new Vector3(Random.Range(-range, range), Random.Range(-range, range), 0);
            GameObject obj = Instantiate(prefab, pos + offset, Quaternion.identity);
            BaseItem item = obj.GetComponent<BaseItem>();
            item.itemId = goodsID[i];
            // spawnPosition keeps the unscattered death point, not the offset point where the item
            // appears.
            item.spawnPosition = pos;
            if (value == 1)
            {
                item.movementType = ItemMovementType.Bounce;
            }
            if (isBoss)
            {
                item.OpenAbsorb();
            }
        }
    }
}
