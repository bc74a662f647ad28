/*
 * Homing craft: it moves left at its own speed until it is 150 pixels inside the right edge. It
 * then re-aims at the player every frame at a fixed speed of 5, ignoring moveSpeed.
 */
using UnityEngine;


    public class LockPlayerMove : MoveInterFace
    {
        private Transform tran;
        private Transform playerTran;
        


        private Vector3 direction;

        private float timer = 3.0f;

        public void Move(PlaneM planeBase)
        {
            if (tran == null)
            {
                tran = planeBase.transform;
                playerTran = PresentPlayer._Instance.transform;
              
            }

            if (Camera.main.WorldToScreenPoint(tran.position).x >= Screen.width - 150)
            {
                tran.Translate(Vector3.left * planeBase.plane.moveSpeed * Time.deltaTime);

            }
            else
            {
                timer -= Time.deltaTime;

                if (timer <= 0)
                {
                    // After 3 seconds of homing it calls Hit(int.MaxValue) on its own craft, and
                    // again on every later frame; the homing step below still runs on those
                    // frames.
                    planeBase.Hit(int.MaxValue);
                }
                direction = playerTran.position-tran.position;
            tran.Translate(direction.normalized * 5 * Time.deltaTime);
        }
    }


    }
