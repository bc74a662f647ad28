/*
 * Moves the player plane under PlaneUIManage control and is called each frame through
 * Move(PlaneM). While isShow is set, the plane flies right at 10 units/s until x passes -4.5, then
 * firing starts once. While hidden, the bullet pool is cleared once, firing stops, and the plane
 * flies left at 20 units/s until its screen x drops below -250.
 */
using UnityEngine;

public class PlayerMoveUI : MoveInterFace
{
    private Transform tran;
    private Camera planeCamera;
    private bool isFirstClearBullet;
    private bool isStartBullet;

    public void Move(PlaneM planeBase)
    {
        if(tran == null)
        {
            tran = planeBase.transform;
            planeCamera = PlaneUIManage._Instance.planeCamera;
            PresentPlayer._Instance.EndAllBullet();
            tran.Find(planeBase.plane.model + "(Clone)/weiyan").gameObject.SetActive(false);
        }

        if (PlaneUIManage._Instance.isShow)
        {
            if(tran.position.x <= -4.5f)
            {
                // Reset on each show, so the next hide clears the pool again.
                isFirstClearBullet = false;
                tran.Translate(Vector3.right * 10f * Time.deltaTime);
            }
            else
            {
                if(isStartBullet == false)
                {
                    PresentPlayer._Instance.StartAllBullet();
                    PlaneUIManage._Instance.ShowBullet();
                    isStartBullet = true;
                }
            }
           
        }
        else
        {
            if(isFirstClearBullet == false)
            {
                BulletPool.Instance.ClearPool();
                isFirstClearBullet = true;
            }
            if(isStartBullet)
            {
                PlaneUIManage._Instance.EndBullet();
            }
            isStartBullet = false;
            if(planeCamera.WorldToScreenPoint(tran.position).x >= -250)
            {
          
                tran.Translate(Vector3.left * 20 * Time.deltaTime);
                PresentPlayer._Instance.EndAllBullet();
            }

        }
    }
}
