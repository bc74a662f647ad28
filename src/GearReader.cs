/*
 * Loads the per-level trap table from the text resource named Gear at start and keeps one GearData
 * per row, so row order becomes the level index the generators read.
 */
using UnityEngine;
using System.Collections.Generic;

public class GearReader : MonoBehaviour
{
	static GearReader instance;
	public List<GearData> datas;

	public static GearReader Instance{get{return instance;}}
	
	void Awake(){instance = this;}

	void Start () {
		datas = new List<GearData>();
		string[] temp = MyTools.splitTxt(MyTools.loadTxt("Gear"));
		// Row 0 is a header; column 0 of each tab-separated row is skipped.
		for(int i = 1; i < temp.Length; i++)
		{
			string[] temp1 = temp[i].Split('\t');
			GearData newData = new GearData();
			newData.electricDamage = int.Parse(temp1[1].Trim());
			newData.flameDamage = int.Parse(temp1[2].Trim());
			newData.hammerDamage = int.Parse(temp1[3].Trim());
			newData.catapultDamage = int.Parse(temp1[4].Trim());
			newData.catapultHp= int.Parse(temp1[5].Trim());
			datas.Add(newData);
		}
		Debug.Log("ok");
	}
}
