/*
 * Spawns an electric trap prefab under the first child when the scene starts, then pushes settings
 * into it. Damage comes from GearReader's per-level table, and tween timing and size values are
 * copied from this component onto the AreaGear two levels below the spawned root, so that AreaGear
 * gets them right after the spawn.
 */
using UnityEngine;
using DG.Tweening;

public class ElectricGenerator : MonoBehaviour {

	public bool showGizmos = false;
	[HideInInspector]
	public float gizmoSize;
	public GameObject ElectricGear = null;
	public int damage = 0;

	public float delay = 0;
	public float interval = 0;
	public bool isInIntervalDisable = false;
	public float nextTime;
	public float lastTime;

	public Ease easeType = Ease.OutQuad;
	public LoopType loopType = LoopType.Yoyo;
	public int loops = -1;
	public float scale = 3;
	public float scaleDuration = 3;

	void Start()
	{
		if(ElectricGear!=null)
		{
			Transform t = Instantiate(ElectricGear).transform;
			t.SetParent(transform.GetChild(0));
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			// Tutorial levels read the table's last row; other levels read the row at
			// GameData.guanID.
			if(GearReader.Instance != null)
			{
				if(GameData.isteaching)
				{
					t.GetChild(0).GetChild(0).GetComponent<DamageGear>().damage = GearReader.Instance.datas[GearReader.Instance.datas.Count-1].electricDamage ;
				}
				else
				{
					t.GetChild(0).GetChild(0).GetComponent<DamageGear>().damage = GearReader.Instance.datas[GameData.guanID].electricDamage ;
				}
			}
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().easeType = easeType;
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().loopType = loopType;
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().loops = loops;
			// The single scale value becomes a uniform vector, so 3 yields (3, 3, 3).
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().scale = Vector3.one * scale;
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().scaleDuration = scaleDuration;
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().delay = delay;
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().interval = interval;
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().isInIntervalDisable = isInIntervalDisable;
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().nextTime = nextTime;
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().lastTime = lastTime;
		}
	}

	void OnDrawGizmos()
	{
		if(showGizmos)
		{
			Gizmos.DrawWireSphere(transform.position,gizmoSize);
			// The colour is set after the first sphere, so only the second one is drawn red; its
			// radius is scale/2, so its diameter equals scale.
			Gizmos.color = Color.red;
			Gizmos.DrawWireSphere(transform.position,scale/2);
		}
	}
}
