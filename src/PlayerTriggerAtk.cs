/*
 * Every enemy-tagged collider staying in this trigger takes the player's attack value as a hit on
 * each physics step.
 */
using UnityEngine;

public class PlayerTriggerAtk : MonoBehaviour
{
    void OnTriggerStay(Collider other)
    {
        if (other.CompareTag("Enemy"))
        {
            Enemy enemy = other.GetComponent<Enemy>();
          
            enemy.Hit(PresentPlayer._Instance.plane.attack);
        }
    }
}
