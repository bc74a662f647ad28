/*
 * Spawns the tunnel prefab under the first child at start, at zero local offset and rotation; it
 * carries no settings, and the wire cube is editor-only.
 */
using UnityEngine;

public class TunnelGenerator : MonoBehaviour {

	public bool showGizmos = false;
	[HideInInspector]
	public Vector3 gizmoSize;
	public GameObject TunnelGear = null;
	
	void Start()
	{
		if(TunnelGear!=null)
		{
			Transform t = Instantiate(TunnelGear).transform;
			t.SetParent(transform.GetChild(0));
			t.localPosition = Vector3.zero;
			t.localRotation = Quaternion.identity;
		}
	}
	
	void OnDrawGizmos()
	{
		if(showGizmos)
		{
			Gizmos.DrawWireCube(transform.position,gizmoSize);
		}
	}
}
