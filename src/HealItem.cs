/*
 * Item pickup that plays a sound and calls SetHp with healPercent on contact.
 */
using UnityEngine;

public class HealItem : BaseItem
{
	public float healPercent;

	protected override void Trigger(Collider col)
	{
       Music.Instance().PlayCombatMusic("sd_life");
        PresentPlayer._Instance.SetHp(healPercent);
    }
}
