/*
 * At Start, negates the sibling BulletShoot's rotationOffset when the root WingPlane's
 * wingPlaneOrder is 1.
 */
using UnityEngine;

public class WingPlaneOrder : MonoBehaviour
{
	void Start()
	{
		//单次旋转时交替旋转方向
		if (transform.root.GetComponent<WingPlane>().wingPlaneOrder == 1)
		{
			transform.GetComponent<BulletShoot>().rotationOffset = -transform.GetComponent<BulletShoot>().rotationOffset;
		}
	}
}
