/*
 * Drives a boss through a loop of five fixed waypoints, called once per frame with its PlaneM. The
 * first call runs playMusic(4), spawns the QTEBoss4 prefab and caches the transform. While the
 * boss is 50 or more pixels beyond the right screen edge it only slides left. After that it flies
 * to the current waypoint. On arrival it dwells there for moveInterval seconds, drifting between
 * jittered points through MoveChange, then advances to the next waypoint and wraps to the first
 * after the last.
 */
using UnityEngine;

public class Boss4Move : MoveInterFace
{
   
    private Transform tran;
    private PlaneM planeBase;
    public bool isMove = true;
    private float posTimer = 0;
    private float moveInterval = 2;
    /// <summary>
    /// Once set, this keeps the boss in the dwell branch even if its drifting carries it more than
    /// 0.2 away from the waypoint.
    /// </summary>
    private bool isMoveInterval = false;
    private int posIndex ;
    private Vector3 tagetPos;

    private Vector3[] tagetPosArray = {
        new Vector3(4.3f,0,0),
        new Vector3(5.2f,0,0),
        new Vector3(4.3f,1.2f,0),
        new Vector3(2.9f,0,0),
        new Vector3(4.3f,-2,0)
    };

    public void Move(PlaneM planeBase) {
        if (tran == null)
        {
            //插入进入boss技能动作
            Music.Instance().playMusic(4);
            GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Other/QTEBoss4"));
            this.planeBase = planeBase;
            tran = planeBase.transform;
        }

        if (!isMove)
        {
            return;
        }

        if (Camera.main.WorldToScreenPoint(tran.position).x >= Screen.width + 50)
        {
            tran.Translate(Vector3.left * planeBase.plane.moveSpeed*Time.deltaTime);
            return;
        }

        float distance = Vector3.Distance(tran.position, tagetPosArray[posIndex]);

        if (distance >= 0.2f&&!isMoveInterval)
        {

            Vector3 dir = (tagetPosArray[posIndex] - tran.position).normalized;

            tran.Translate(dir*Time.deltaTime* planeBase.plane.moveSpeed, Space.World);

        }
        else
        {
            posTimer = posTimer + Time.deltaTime;

            // With the default of 2 seconds the dwell lasts about 120 frames at 60 fps; an
            // interval of 0 skips dwelling and advances at once.
            if (posTimer <= moveInterval&&moveInterval!=0)
            {
                MoveChange();

                if (!isMoveInterval)
                {
                    isMoveInterval = true;

                    
                }

                return;
            }

            isMoveInterval = false;
            // Zero makes MoveChange pick a fresh jittered point around the next waypoint.
            tagetPos = Vector3.zero;
            posIndex++;
            posTimer = 0;

            if (posIndex >= tagetPosArray.Length)
            {
                posIndex = 0;
            }
        }

    }

    public void MoveIntervalChange(float time = 3)
    {
        moveInterval = time;
    }

    private void MoveChange()
    {
        if (tagetPos == Vector3.zero)
        {
            tagetPos =tagetPosArray[posIndex] + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f),0);
        }

        float distance = Vector3.Distance(tran.position, tagetPos);

        Vector3 dir = (tagetPos - tran.position).normalized;

        // Using deltaTime as the blend factor moves the boss only part of the way each frame, so
        // the drift slows as it nears the point.
        tran.position = Vector3.Slerp(tran.position,tagetPos,Time.deltaTime);


        if (distance <= 0.1f)
        {

            tagetPos = tagetPosArray[posIndex] + new Vector3(Random.Range(-0.1f, 0.1f), Random.Range(-0.1f, 0.1f), 0);
        }

    }
}
