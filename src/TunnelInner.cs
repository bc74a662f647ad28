/*
 * Fades the front tunnel to quarter opacity while a Player-tagged collider is inside this trigger,
 * and restores full opacity when it leaves.
 */
using UnityEngine;

public class TunnelInner : MonoBehaviour {

	public GameObject frontTunnel;
	Material mat;

	void Start () {
		mat = frontTunnel.GetComponent<Renderer>().material;
	}

	void OnTriggerEnter(Collider col)
	{
		if (col.tag == "Player") {
			mat.color = new Color(1, 1, 1, 0.25f);
		}
	}

	void OnTriggerExit(Collider col)
	{
		if (col.tag == "Player") {
			mat.color = new Color(1, 1, 1, 1);
		}
	}
}
