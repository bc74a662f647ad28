using UnityEngine;
using System.Collections;

/// <summary>
///	Laser weapon
///	激光武器
/// </summary>
public class LaserShoot : BaseShoot
{
	/// <summary>
	/// 可一次性发射几束激光
	/// </summary>
	public GameObject[] prefabs;
	/// <summary>
	/// 伤害间隔
	/// </summary>
	public float damageInterval;

	/// <summary>
	/// A single shoot
	/// </summary>
	public bool singleShoot;

	/// <summary>
	/// 单次发射发射激光时间
	/// </summary>
	public float singleShootTime;
	/// <summary>
	/// If the flame shoot
	/// </summary>
	public bool isFlameShoot;
	/// <summary>
	/// The flame collider
	/// </summary>
	public Collider flameCollider;

	public float readyTime;

	public GameObject readyEffect;

	/// <summary>
	/// OnStart
	/// </summary>
	protected override void OnStart()
	{
		base.OnStart();
		foreach (var prefab in prefabs)
		{
			Laser laser = prefab.GetComponent<Laser>();
			if (laser != null)
			{
				laser.isPenetrate = isPenetrate;
				laser.damageInterval = damageInterval;
				laser.damage = damage;
				laser.bulletType = bulletType;
			}
		}
		if (isFlameShoot)
		{
			flameCollider.gameObject.GetComponent<FlameDamage>().damage = damage;
			flameCollider.gameObject.GetComponent<FlameDamage>().interval = damageInterval;
		}
	}

	void OnEnable()
	{
		StopShoot();
		if (autoShoot)
		{
			Invoke("AutoShoot", startTime);
		}
	}

	void OnDisable()
	{
		StopShoot();
	}

	/// <summary>
	/// Shoot
	/// </summary>
	public override void AutoShoot()
	{
		foreach(var prefab in prefabs)
		{
			prefab.SetActive(true);
		}
		if (isFlameShoot)
		{
			flameCollider.enabled = true;
			foreach (var prefab in prefabs)
			{
				prefab.GetComponent<ParticleSystem>().Play();
			}
		}
	}

	/// <summary>
	/// Shoot the lasers once.
	/// </summary>
	/// <param name="timer">Timer.</param>
	public override void Shoot(float timer)
	{
		StopShoot();
		StartCoroutine(ShootCoroutine(timer));
	}
	/// <summary>
	/// Singles the shoot coroutine.
	/// </summary>
	IEnumerator ShootCoroutine(float timer)
	{
		if (readyEffect != null)
		{
			readyEffect.SetActive(true);
		}
		
		yield return new WaitForSeconds(readyTime);
		for (int i = 0; i < prefabs.Length; i ++)
		{
			prefabs[i].SetActive(true);
		}

		yield return new WaitForSeconds(singleShootTime);
		for (int i = 0; i < prefabs.Length; i++)
		{
			prefabs[i].SetActive(false);
			if (readyEffect != null)
			{
				readyEffect.SetActive(false);
			}
		}
	}

	/// <summary>
	/// Stop shoot
	/// </summary>
	public override void StopShoot()
	{
		StopAllCoroutines();
		if (readyEffect != null)
		{
			readyEffect.SetActive(false);
		}
		if (isFlameShoot)
		{
			flameCollider.enabled = false;
			foreach (var prefab in prefabs)
			{
				prefab.GetComponent<ParticleSystem>().Stop();
			}
		}
		else
		{
			foreach(var prefab in prefabs)
			{
				prefab.SetActive(false);
			}
		}
	}

	public override void SetToShooter(int damage, BulletType bulletType)
	{
		this.damage = damage;
		this.bulletType = bulletType;
	}
}
