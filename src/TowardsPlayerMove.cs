/*
 * Drifts a craft in with the background until it is 100 pixels inside the right edge. It then
 * flies in a straight line toward where the player stood at that moment, and is destroyed once it
 * is 100 pixels past the left edge.
 */
using UnityEngine;

public class TowardsPlayerMove : MoveInterFace {

	private Transform tran;
	private bool isTowards = false;
	private Vector3 direction;

	public void Move(PlaneM planeBase)
	{
		if (tran == null)
		{
			tran = planeBase.transform;
		}

		Debug.Log(Camera.main.name);
		if (Camera.main.WorldToScreenPoint(tran.position).x >= Screen.width - 100)
		{
			tran.Translate(Vector3.left * GameData.bgSpeed * Time.deltaTime);

		}
		else
		{
			if (!isTowards)
			{
				direction = PresentPlayer._Instance.transform.position - tran.position;
				isTowards = true;
			}

			tran.Translate(direction.normalized * planeBase.plane.moveSpeed * Time.deltaTime);
		}

		if (Camera.main.WorldToScreenPoint(tran.position).x <= -100) {
			GameObject.Destroy (tran.gameObject);
		}
	}


}
