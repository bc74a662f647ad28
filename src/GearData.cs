/*
 * Holds one table row of trap damage values and a catapult hit-point value.
 */
using UnityEngine;

public class GearData {

	public int electricDamage;
	public int flameDamage;
	public int hammerDamage;
	public int catapultDamage;
	public int catapultHp;
}
