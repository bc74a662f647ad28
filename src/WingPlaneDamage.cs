/*
 * Deals area damage around this GameObject on a fixed period. Every interval seconds it finds
 * colliders on the Enemy layer within radius and calls Hit(damage) on each PlaneM whose
 * isBulletNull is false.
 */
using UnityEngine;

public class WingPlaneDamage : MonoBehaviour
{
    public int damage;
    public float interval;
    public float radius;

    private float timer;

    void Start()
    {
        // Starting at interval means the first pulse comes one full interval after Start, not on
        // the first frame.
        timer = interval;
    }

    void Update()
    {
        timer -= Time.deltaTime;
        if (timer <= 0)
        {
            timer = interval;
            Collider[] cols = Physics.OverlapSphere(transform.position, radius, 1 << LayerMask.NameToLayer("Enemy"));
            if (cols.Length > 0)
            {
                for (int i = 0; i < cols.Length; i++)
                {
                    PlaneM m = cols[i].GetComponent<PlaneM>();
                    if (m != null && !m.isBulletNull)
                    {
                        m.Hit(damage);
                    }
                }
            }
        }
    }
}
