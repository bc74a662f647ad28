/*
 * Ground troop that paces across the screen. It scrolls in with the background until it is less
 * than 50 pixels beyond the right edge. Then, for up to 30 seconds while alive, it alternates
 * between two moves. It drifts back with the background to a random pixel column near the left
 * (leftTurnX), then runs forward at moveSpeed to a random column near the right (rightTurnX), and
 * it sets the isRun animator flag to match. After 30 seconds or on death it stops running and
 * scrolls off, and it is destroyed 200 pixels past the left edge.
 */
using UnityEngine;

    public class GroundMove1 : MoveInterFace
    {
        private int leftTurnX;
        private int rightTurnX;

        private Transform tran;

        private float timer = 0;
        public bool isForward = false;


        private bool isStartAudio = false;


        public void Move(PlaneM planeBase)
        {
            if (tran == null)
            {
                tran = planeBase.transform;
                

                // Integer Random.Range excludes the upper bound, so this gives a column from 50 to
                // 199 pixels.
                leftTurnX = Random.Range(50,200);
                tran.position = new Vector3(tran.position.x, -4.1f, 0);
            // The steps below are taken in world space, so this 180-degree turn about Y only turns
            // the model.
            tran.rotation = Quaternion.Euler(0, 180, 0);
            }

            if (Camera.main.WorldToScreenPoint(tran.position).x > Screen.width + 50)
            {
                tran.Translate(Vector3.left * GameData.bgSpeed * Time.deltaTime, Space.World);

            }
            else
            {

            if (Camera.main.WorldToScreenPoint(tran.position).x < -200)
            {
                GameObject.Destroy((planeBase.gameObject));
                return;
            }

            timer = timer + Time.deltaTime;

                if (!planeBase.IsDeath && timer < 30)
                {
                    if (!isForward)
                    {
                        if (Camera.main.WorldToScreenPoint(tran.position).x > leftTurnX)
                        {
                            planeBase.normalanim.SetBool("isRun", isForward);

                            tran.Translate(Vector3.left * GameData.bgSpeed * Time.deltaTime, Space.World);
                        }
                        else
                        {
                            isForward = true;
                        // Cleared so the run sound plays once at the start of each run.
                        isStartAudio = false;
                        rightTurnX = Random.Range(Screen.width-50,Screen.width-200);
                        }
                    }
                    else
                    {
                        if (Camera.main.WorldToScreenPoint(tran.position).x < rightTurnX)
                        {
                            planeBase.normalanim.SetBool("isRun", isForward);
                            tran.Translate(Vector3.right * planeBase.plane.moveSpeed * Time.deltaTime, Space.World);

                        if (!isStartAudio)
                        {
                            Music.Instance().PlayCombatMusic("emy_run");


                            isStartAudio = true;
                        }
                        }
                        else
                        {

                            isForward = false;
                            leftTurnX = Random.Range(50, 200);

                        }
                    }
                }
                else
                {
                    isForward = false;
                    planeBase.normalanim.SetBool("isRun", isForward);

                    tran.Translate(Vector3.left * GameData.bgSpeed * Time.deltaTime, Space.World);

                }
             
            }

           

            
        }
    }
