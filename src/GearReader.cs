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
		string[] rows = MyTools.splitTxt(MyTools.loadTxt("Gear"));
		// Row 0 is a header; column 0 of each tab-separated row is skipped.
		for(int i = 1; i < rows.Length; i++)
		{
			string[] cells = rows[i].Split('\t');
			GearData newData = new GearData();
			newData.electricDamage = int.Parse(cells[1].Trim());
			newData.flameDamage = int.Parse(cells[2].Trim());
			newData.hammerDamage = int.Parse(cells[3].Trim());
			newData.catapultDamage = int.Parse(cells[4].Trim());
			newData.catapultHp= int.Parse(cells[5].Trim());
			datas.Add(newData);
		}
		Debug.Log("ok");
	}
}
