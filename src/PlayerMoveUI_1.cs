/*
 * First call moves the plane and all its children to the UI layer and stops firing. Each frame,
 * speed then grows by 0.2 and the plane flies right until its screen x passes Screen.width + 200;
 * the tenth frame moves at 22 units/s.
 */
using UnityEngine;

public class PlayerMoveUI_1 : MoveInterFace
{
    private Transform tran;

    float moveSpeed = 20f;

    public void Move(PlaneM planeBase)
    {
        if (tran == null)
        {
            tran = planeBase.transform;
            Transform[] trans = tran.GetComponentsInChildren<Transform>();
            foreach (Transform g in trans)
            {
                g.gameObject.layer = LayerMask.NameToLayer("UI");
            }
            PresentPlayer._Instance.EndAllBullet();
        }

        if (Camera.main.WorldToScreenPoint(tran.position).x <= Screen.width + 200)
        {
           
            moveSpeed = moveSpeed + 0.2f;
            tran.Translate(Vector3.right * Time.deltaTime * moveSpeed);
        }
    }
}
