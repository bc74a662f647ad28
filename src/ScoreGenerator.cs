/*
 * Places a score pickup prefab under the first child as soon as the object wakes, and moves this
 * object to the Item layer; the wire sphere is editor-only.
 */
using UnityEngine;

public class ScoreGenerator : MonoBehaviour
{
	public bool showGizmos = false;
	[HideInInspector]
	public float gizmoSize;
	
	public GameObject score;
	
	private bool init = false;
	
	
	void Awake ()
	{
		if(score != null)
		{
			Transform item = Instantiate(score).transform;
			item.SetParent(transform.GetChild(0));
			item.localPosition = Vector3.zero;
			item.localRotation = Quaternion.identity;
		}
		gameObject.layer = LayerMask.NameToLayer("Item");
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
