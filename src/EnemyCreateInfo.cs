/*
 * Serializable wave data: an EnemyCreateInfo holds lists of EnemyTroopsInfo entries plus boss and
 * interval settings, and each troop entry carries goods ids, a position offset, a score and timing
 * and speed values.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EnemyCreateInfo {
    public List<EnemyTroopsInfo> enemyTroopInfoList = new List<EnemyTroopsInfo>();
    public int BossID = -1;
    public float BossInterval = 5;
    public float interval;

    public List<EnemyTroopsInfo> enemyAwardList = new List<EnemyTroopsInfo>();
}

[System.Serializable]
public class EnemyTroopsInfo {

    public List<int> troopGoodsID = new List<int>();
    public int id;
    public Vector3 everyOffset;
    public int score;
    public float troopIninterval;
    public float bgSpeed = 3;
}
