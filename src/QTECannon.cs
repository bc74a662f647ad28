/*
 * Drives a cannon through the boss quick-time event by QTEManager's step index: it drifts left on
 * spawn, plays its path at step 4 and flies at the boss at step 6. It is destroyed once the event
 * stops unsuccessfully, leaving the effect prefab behind.
 */
using UnityEngine;
using DG.Tweening;

public class QTECannon : MonoBehaviour {

	public GameObject effect;
	bool pathPlay = true;
	bool moveToBoss = true;
	// Use this for initialization
	void Start () {
		// Speed-based, so 3 is units per second: the 5-unit shift takes about 1.67 seconds.
		transform.DOLocalMoveX(-5,3).SetRelative(true).SetSpeedBased (true);
	}
	
	// Update is called once per frame
	void Update () {
		if(QTEManager.Instance.isRunning == false && QTEManager.Instance.qteResult==false)
		{
			Destroy(gameObject);
		}
		if(QTEManager.Instance.isRunning && QTEManager.Instance.index ==4 && pathPlay)
		{
			pathPlay = false;
			gameObject.GetComponent<DOTweenPath>().DOPlay();
		}
		if(QTEManager.Instance.isRunning && QTEManager.Instance.index ==6 && moveToBoss)
		{
			moveToBoss = false;
			transform.DOLocalMove(new Vector3 (3.38f,-2.8f,0), 1.5f);
			transform.DOLocalRotate(new Vector3 (720f,270f,0), 1.5f,RotateMode.LocalAxisAdd);
		}
	}
	void OnDestroy()
	{
		Instantiate(effect,transform.position,Quaternion.identity);
	}
}
