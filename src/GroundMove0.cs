/*
 * On its first call it puts the unit on the ground line at y -4.1. It then scrolls the unit left
 * with the background each frame and destroys it 100 pixels past the left edge.
 */
using UnityEngine;

public class GroundMove0 : MoveInterFace
{
    private Transform tran;

    public void Move(PlaneM planeBase)
    {
        if (tran == null)
        {
            tran = planeBase.transform;
            tran.position = new Vector3(tran.position.x, -4.1f, 0);

        }

        tran.Translate(Vector3.left * Time.deltaTime * GameData.bgSpeed);

        if (Camera.main.WorldToScreenPoint(tran.position).x <= -100)
        {
            GameObject.Destroy(tran.gameObject);
        }
    }
}
