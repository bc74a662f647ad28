/*
 * Weapon whose shoot methods do nothing. On enable it copies its damage and interval into every
 * WingPlaneDamage on this object or its children, and in the editor it draws a wire sphere of the
 * given radius.
 */
using UnityEngine;

/// <summary>
/// Protection no shoot.
/// </summary>
public class ProtectionNoShoot : BaseShoot {

    public float interval;
    public float radius;
    public override void AutoShoot()
    {
        
    }

    public override void Shoot(float timer = 0)
    {
        
    }

    public override void StopShoot()
    {
        
    }

    public override void SetToShooter(int damage, BulletType type)
    {
        
    }

	void OnEnable()
	{
		if(transform.GetComponentsInChildren<WingPlaneDamage>().Length != 0)
		{
			for(int i = 0; i <transform.GetComponentsInChildren<WingPlaneDamage>().Length;i++)
			{
				transform.GetComponentsInChildren<WingPlaneDamage>()[i].damage = damage;
				transform.GetComponentsInChildren<WingPlaneDamage>()[i].interval = interval;
			}
		}
	}

	void OnDrawGizmos()
	{
		Gizmos.DrawWireSphere(transform.position, radius);
	}

}
