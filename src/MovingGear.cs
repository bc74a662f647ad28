/*
 * Scrolls a trap left at background speed and destroys it at x ≤ -18; pausing the level halts the
 * scroll and the optional child Path tween.
 */
using UnityEngine;
using DG.Tweening;

public class MovingGear : MonoBehaviour {
	private DOTweenPath dt;
	private bool isMove = true;
	void Start () {
		if(transform.Find("Path") != null && transform.Find("Path").GetComponent<DOTweenPath>())
		{
			dt = transform.Find("Path").GetComponent<DOTweenPath>();
		}
	}
	
	void LateUpdate () {
		if(LevelControl._Instance!=null && LevelControl._Instance.isPause)
		{
			if(dt!=null && isMove)
			{
				dt.DOPause();
				isMove = false;
			}
		}
		else
		{
			// isMove only goes false when dt exists, so dt is set here.
			if(!isMove)
			{
				dt.DOPlay();
				isMove = true;
			}
			transform.position += GameData.bgSpeed * Time.deltaTime *Vector3.left;
			if(transform.position.x <=-18)
			{
				Destroy(gameObject);
			}
		}
	}
}
