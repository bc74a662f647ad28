/*
 * Serializable data for one craft: its stats, models, camp, type, cd value, and lists of weapon,
 * barrage and item ids.
 */
using System.Collections.Generic;
using System;
using UnityEngine;

[Serializable]
public class PlaneInfo {

    public int id;
    public string name;

    public int hp;
    public int maxHp;

    public string model;
    public string modelChange;

    public PlaneCamp planeCamp;

    public float moveSpeed;
    public int attack;

    public PlanType planType;
    public float cd;

    /// <summary>
    /// These lists are initialised inline, so a new instance starts with empty lists rather than
    /// null.
    /// </summary>
    public List<int> weapansList = new List<int>();
    public List<int> barrageList = new List<int>();
    public List<int> barrageChangeList = new List<int>();

    //战败掉落掉率的道具ID

    public List<int> goodsID = new List<int>();
}
