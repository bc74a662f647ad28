/*
 * While enabled, it calls Shoot immediately and then every interval seconds. Each call spawns an
 * optional fire effect as a child and fires laserShoot once, passing interval.
 */
using UnityEngine;

public class OneShoot : MonoBehaviour {
	public LaserShoot laserShoot;
	public float interval;
	public GameObject fireEffect;


	void OnEnable()
	{
		InvokeRepeating("Shoot", 0, interval);
	}
	private void Shoot()
	{
		if (fireEffect != null)
		{
			var obj = Instantiate(fireEffect);
			obj.transform.SetParent(transform);
			obj.transform.localPosition = Vector3.zero;
		}
		laserShoot.Shoot(interval);
	}

	void OnDisable()
	{
		CancelInvoke();
	}

	void OnDestroy()
	{
		CancelInvoke();
	}
}
