/*
 * Spawns a flame trap prefab under the first child at start, turned by initAngle about the Z axis,
 * then configures it. Damage is read from GearReader's per-level table, and the tween values are
 * copied onto the AreaGear two levels below the spawned root; unlike the electric trap, scale is
 * passed through as a full vector.
 */
using UnityEngine;
using DG.Tweening;

public class FlameGenerator : MonoBehaviour {

	public bool showGizmos = false;
	[HideInInspector]
	public Vector3 gizmoSize;
	public GameObject FlameGear = null;
	public float initAngle = 0;
	
	public int damage = 0;
	
	public float delay = 0;
	public float interval = 0;
	public bool isInIntervalDisable = false;
	public float nextTime;
	public float lastTime;
	
	public Ease easeType = Ease.OutQuad;
	public LoopType loopType = LoopType.Yoyo;
	public int loops = -1;
	public Vector3 scale = Vector3.one * 3;
	public float scaleDuration = 3;
	
	void Start()
	{
		if(FlameGear!=null)
		{
			Transform t = Instantiate(FlameGear).transform;
			t.SetParent(transform.GetChild(0));
			t.localRotation = Quaternion.Euler(0 , 0,  initAngle) ;
			t.localPosition = Vector3.zero;
			// With no GearReader present the prefab keeps its own damage; tutorial levels take the
			// last table row, others the row at GameData.guanID.
			if(GearReader.Instance != null)
			{
				if(GameData.isteaching)
				{
					t.GetChild(0).GetChild(0).GetComponent<DamageGear>().damage = GearReader.Instance.datas[GearReader.Instance.datas.Count-1].flameDamage ;
				}
				else
				{
					t.GetChild(0).GetChild(0).GetComponent<DamageGear>().damage = GearReader.Instance.datas[GameData.guanID].flameDamage ;
				}
			}
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().easeType = easeType;
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().loopType = loopType;
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().loops = loops;
			t.GetChild(0).GetChild(0).GetComponent<AreaGear>().scale =  scale ;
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
			Gizmos.DrawWireCube(transform.position,gizmoSize);
			Gizmos.color = Color.red;
			// Draws the flame's reach: world down rotated by initAngle, of length scale.y + 0.3,
			// so initAngle 90 with scale.y 3 gives a 3.3-unit line pointing right.
			Gizmos.DrawLine(transform.position , Quaternion.Euler(0,0,initAngle) * (-transform.up*(scale.y+0.3f))+transform.position);
		}
	}
}
