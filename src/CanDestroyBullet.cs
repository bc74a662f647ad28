/*
 * Subtracts the damage of colliders on the PlayerBullet layer from the linked Bullet's curHp,
 * destroys this object once it reaches zero, and restores that hp on disable.
 */
using UnityEngine;

public class CanDestroyBullet : MonoBehaviour
{

    public Bullet bullet;

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.layer == LayerMask.NameToLayer("PlayerBullet"))
        {
            bullet.curHp -= col.GetComponent<Bullet>().damage;
        }
    }

    void Update()
    {
        if (bullet.curHp <= 0)
        {
            Destroy(this.gameObject);
        }
    }
    private void OnDisable()
    {
        bullet.curHp = bullet.maxHp;
    }
}
