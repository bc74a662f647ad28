/*
 * Spawns the treasure prefab once, unparented at its own position, when the scrolling object first
 * reaches x ≤ 7; init stops repeats.
 */
using UnityEngine;

public class TreasureGenerator : MonoBehaviour
{
	public bool showGizmos = false;
	[HideInInspector]
	public float gizmoSize;
	
	public GameObject treasure;
	
	public bool init = false;
	
	
    void Update()
	{
		if(transform.position.x <= 7 && !init)
		{
			Instantiate(treasure,transform.position,Quaternion.identity);
			init = true;
		}
	}
	
	void OnDrawGizmos()
	{
		if(showGizmos)
		{
			Gizmos.color = Color.green;
			
			Gizmos.DrawWireSphere(transform.position,gizmoSize);
		}
	}
	
}
