/*
 * Keeps hit points, which OnDamage lowers by the given damage without clamping.
 */
using UnityEngine;

public class TestEnemy : MonoBehaviour
{
	public int hitPoint;

	public void OnDamage(int damage)
	{
		hitPoint -= damage;
	}
}
