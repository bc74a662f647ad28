/*
 * Weapon that fires its effects as pooled bullets. OnEnable looks up each effect's pool id and
 * restarts the coroutine, which waits startTime and then spawns the effects one at a time,
 * forever, every interval seconds, at this position with 90 degrees yaw. Each spawn also
 * instantiates the next fireEffects entry as a child, round-robin.
 */
using UnityEngine;
using System.Collections;

public class PunchShoot : BaseShoot
{
	public GameObject[] effects;
	public GameObject[] fireEffects; 
	public float interval;

	private int[] subIds;
	private int fireEffectIndex;
	protected override void OnAwake()
	{
		base.OnAwake();
		subIds = new int[effects.Length];
	}


	void OnEnable() 
	{
		for (int i = 0; i < effects.Length; i++) 
		{
			// Each effect must be a prefab registered in BulletPool, or this lookup throws.
			subIds[i] = BulletPool.Instance.GoToId[effects[i]];
		}
		StopShoot();
		AutoShoot();
	}

	void OnDisable() 
	{
		StopShoot();
	}



	public override void AutoShoot() 
	{

		StartCoroutine(AutoShootCoroutine());
	}

	IEnumerator AutoShootCoroutine() 
	{
		yield return new WaitForSeconds(startTime);
		while (true) 
		{
			for (int i = 0; i < effects.Length; i++) 
			{
				// fireEffectIndex wraps independently of i; with 3 effects and 2 fire effects, the
				// fire effects go 0, 1, 0, 1 and so on.
				if (fireEffectIndex >= fireEffects.Length)
				{
					fireEffectIndex = 0;
				}
	
				if (effects[i] != null)
				{

					var sub = BulletPool.Instance.PopWithoutActive(subIds[i]);
					sub.transform.position = transform.position ;
					sub.transform.rotation = Quaternion.Euler(0 , 90 , 0);
					sub.SetActive(true);

					sub.GetComponent<Bullet>().damage = damage;
					sub.GetComponent<Bullet>().objID = subIds[i];
				}
				if (fireEffectIndex < fireEffects.Length && fireEffects[fireEffectIndex] != null)
				{
					var obj = Instantiate(fireEffects[fireEffectIndex]);
					obj.transform.SetParent(transform);
					obj.transform.localPosition = Vector3.zero;
				}
				fireEffectIndex += 1;
				yield return new WaitForSeconds(interval);
			}




		}
	}
		



	public override void Shoot(float timer = 0) 
	{

	}

	public override void StopShoot() 
	{
		StopAllCoroutines();
	}

	public override void SetToShooter(int damage, BulletType type) 
	{
		this.damage = damage;
		this.bulletType = type;
	}
}
