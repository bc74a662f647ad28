/*
 * Spawns a hammer trap prefab under the first child at start, scaled uniformly by scale. Damage
 * from GearReader's per-level table goes to the grandchild, while the swing settings go to the
 * RotateGear on the spawned root's first child, which is then turned to initAngle.
 */
using UnityEngine;
using DG.Tweening;
public class HammerGenerator : MonoBehaviour {

	public bool showGizmos = false;
	[HideInInspector]
	public float gizmoSize;
	public GameObject HammerGear = null;
	public float initAngle = 0;

	public int damage = 0;

	public float delay = 0;
	public float interval = 0;

	public float scale = 1;
	
	public Ease easeType = Ease.InOutQuad;
	public LoopType loopType = LoopType.Yoyo;
	public int loops = -1;
	public float rotateAngle = 180;
	public float rotateSpeed = 90;

	void Start()
	{
		if(HammerGear!=null)
		{
			Transform t = Instantiate(HammerGear).transform;
			t.SetParent(transform.GetChild(0));
			t.localScale = Vector3.one * scale;
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
			if(GearReader.Instance != null)
			{
				if(GameData.isteaching)
				{
					t.GetChild(0).GetChild(0).GetComponent<DamageGear>().damage = GearReader.Instance.datas[GearReader.Instance.datas.Count-1].hammerDamage ;
				}
				else
				{
					t.GetChild(0).GetChild(0).GetComponent<DamageGear>().damage = GearReader.Instance.datas[GameData.guanID].hammerDamage ;
				}
			}
			// The swing component sits one level higher than the damage component, so the two
			// GetChild paths differ.
			t.GetChild(0).GetComponent<RotateGear>().easeType = easeType;
			t.GetChild(0).GetComponent<RotateGear>().loopType = loopType;
			t.GetChild(0).GetComponent<RotateGear>().loops = loops;
			t.GetChild(0).GetComponent<RotateGear>().rotateAngle =  rotateAngle ;
			t.GetChild(0).GetComponent<RotateGear>().rotateSpeed = rotateSpeed;
			t.GetChild(0).GetComponent<RotateGear>().delay = delay;
			t.GetChild(0).GetComponent<RotateGear>().interval = interval;
			t.GetChild(0).localRotation = Quaternion.Euler(0 , 0,  initAngle) ;
		}
	}
	
	void OnDrawGizmos()
	{
		if(showGizmos)
		{
			// The sphere grows with scale, matching the localScale given to the spawned hammer.
			Gizmos.DrawWireSphere(transform.position,gizmoSize * scale);
			Gizmos.color = Color.red;
			// Shows the hammer's resting direction with length 1.5 × scale, so scale 2 draws a
			// 3-unit line.
			Gizmos.DrawLine(transform.position , Quaternion.Euler(0,0,initAngle) * (-transform.up*scale*1.5f)+transform.position);
		}
	}
}
