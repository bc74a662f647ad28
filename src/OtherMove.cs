/*
 * Moves a craft left at its moveSpeed, but only on frames when it is at least 50 pixels inside the
 * right screen edge; further right it does not move.
 */
using UnityEngine;

    public class OtherMove : MoveInterFace
    {
        private Transform tran;

        public void Move(PlaneM planeBase)
        {
            if (tran == null)
            {
                tran = planeBase.transform;
            }

            if (Camera.main.WorldToScreenPoint(tran.position).x <= Screen.width - 50)
            {
                tran.Translate(Vector3.left * planeBase.plane.moveSpeed * Time.deltaTime);

            }
        }
    }
