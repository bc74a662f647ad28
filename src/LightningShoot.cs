/*
 * Zap weapon that, while enabled, waits startTime and then repeatedly strikes the nearest collider
 * on the Enemy layer within radius. Each strike draws a LineRenderer segment from this object to
 * the target for 0.1 seconds. It calls Hit with damage when the target has an Enemy component, and
 * strikes repeat every interval seconds.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Lightning spark shoot.
/// </summary>
public class LightningShoot : BaseShoot
{
	/// <summary>
	/// The shoot interval.
	/// </summary>
	public float interval;

	/// <summary>
	/// The radius.
	/// </summary>
	public float radius;

	private LineRenderer lr;

	/// <summary>
	/// On awake
	/// </summary>
	protected override void OnAwake()
	{
		lr = transform.GetComponent<LineRenderer>();
		lr.enabled = false;
	}

	void OnEnable()
	{
		StopShoot();
		AutoShoot();
	}

	void OnDisable()
	{
		StopShoot();
	}

	/// <summary>
	/// Auto shoot
	/// </summary>
	public override void AutoShoot()
	{

		StartCoroutine(AutoShootCoroutine());
	}

	/// <summary>
	/// Auto shoot coroutine.
	/// </summary>
	IEnumerator AutoShootCoroutine()
	{
		yield return new WaitForSeconds(startTime);
		while (true)
		{
			Shoot();
			yield return new WaitForSeconds(0.1f);
			StopLineRenderer();
			// interval is clamped to at least 0.1 so the wait after the 0.1 second flash is never
			// negative; interval 0.5 waits 0.4 more.
			if (interval <= 0.1f)
			{
				interval = 0.1f;
			}
			yield return new WaitForSeconds(interval-0.1f);
		}
	}

	public override void Shoot(float timer = 0)
	{
		Collider[] cols = Physics.OverlapSphere(transform.position, radius, 1 << LayerMask.NameToLayer("Enemy"));
		if (cols.Length > 0)
		{
			// A linear scan keeps the smallest squared distance; comparing squares skips square
			// roots and still picks the same nearest target.
			float sqrMag = Vector3.SqrMagnitude(cols[0].transform.position - transform.position);
			int index = 0;
			for (int i = 1; i < cols.Length; i++)
			{
				float curSqrMag = Vector3.SqrMagnitude(cols[i].transform.position - transform.position);
				if (curSqrMag < sqrMag)
				{
					sqrMag = curSqrMag;
					index = i;
				}
			}
			lr.SetPosition(0, transform.position);
			lr.SetPosition(1, cols[index].transform.position);
			lr.enabled = true;
			if (cols[index].GetComponent<Enemy>() != null)
			{
				cols[index].GetComponent<Enemy>().Hit(damage);
			}
		}
	}

	public void StopLineRenderer()
	{
		lr.enabled = false;
	}

	public override void StopShoot()
	{
		StopAllCoroutines();
		StopLineRenderer();
	}

	public override void SetToShooter(int damage, BulletType type)
	{
		this.damage = damage;
		this.bulletType = type;
	}
}
