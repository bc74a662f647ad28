/*
 * Deals the player's full attack value to each Enemy-tagged collider on every physics step it
 * stays inside this trigger, so total damage grows with contact time.
 */
using UnityEngine;

public class PlayerLaserAtk : MonoBehaviour
{
    private void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = other.GetComponent<Enemy>();

            enemy.Hit(PresentPlayer._Instance.plane.attack);
        }
    }
}
