/*
 * Chooses a movement strategy from a plane's id and a move type, and implements several
 * strategies. Each Move call uses Time.deltaTime, so it runs once per frame with the same plane,
 * caching the transform on its first call. The path, straight and elite strategies move the plane
 * left and, once it is past the screen's left edge, call EndBullet and destroy the plane's object;
 * the boss strategy instead stops the boss near the right edge.
 */
using System;
using UnityEngine;
using DG.Tweening;
public class MoveManage {


    /// <summary>
    /// Player ids 100–199 get a UI variant when a Lobby or Loading singleton exists and PlayerMove
    /// otherwise. Enemy ids 200–249 use a fixed strategy for 203, 206, 210 and 212 and otherwise
    /// follow pmt; 251 and 254 get boss strategies, and every other id gets OtherMove.
    /// </summary>
    public MoveInterFace MoveStrategy(PlaneM plane,PlaneMoveType pmt= PlaneMoveType.DEFAULT) {
        MoveInterFace moveFor=null;
        if(plane.plane.id>=100&& plane.plane.id<200)
        {
            if (Lobby.Instance != null)
            {
                moveFor = new PlayerMoveUI();
            }
            else if (Loading.Instance != null)
            {
                moveFor = new PlayerMoveUI_1();
            }
            else
            {
                moveFor = new PlayerMove();
            }

        }
        else
        if(plane.plane.id>=200 && plane.plane.id<250)
        {   
            if(plane.plane.id == 203)
            {
                return new ScoreMove();
            }
            if (plane.plane.id == 206)
            {
                return new LockPlayerMove();
            }
            if (plane.plane.id == 210)
            {
                return new GroundMove1();
            }
            if (plane.plane.id == 212)
            {
                return new GroundMove0();
            }

            // DEFAULT is pmt's default value, so callers that pass no move type get path movement.
            if (pmt== PlaneMoveType.DEFAULT)
            {
                moveFor = new PathMove();
                               
            }
            else if  (pmt == PlaneMoveType.GENERAL)
            {
                moveFor = new StraightMove();
            }
            else  if (pmt == PlaneMoveType.ELITE)
            {
                moveFor = new EliteMove();
            }
            else
            {
                moveFor = new OtherMove();
            }
        }
        else
        if(plane.plane.id == 254)
        {
            moveFor = new Boss4Move();
        }else
        if (plane.plane.id == 251)
        {
            moveFor = new Boss1Move();
        }else
            moveFor = new OtherMove();
        return moveFor;
    }
}
public class MoveMethod {
    
}

public class PathMove : MoveInterFace
{
    private DG.Tweening.DOTweenPath tp;
    /// <summary>
    /// Cleared on pause so the next frame plays the tween again.
    /// </summary>
    private bool isPlay;
    private Transform tran;

    public void Move(PlaneM planeBase)
    {

        // DOKill(true) completes the path tween before killing it.
        if (planeBase.IsDeath)
        {
            tp.DOKill(true);
            return;
        }
        if(LevelControl._Instance!=null)
        {
            if(LevelControl._Instance.isPause)
            {
                tp.DOPause();
                isPlay = false;
                return;
            }
        }
        if (tp==null)
        {
            isPlay = false;
            tp= planeBase.GetComponent<DG.Tweening.DOTweenPath>();
        }
        if(!isPlay)
        {
            // Duration grows with speed: moveSpeed 5 gives a 15-second path.
            tp.duration = planeBase.plane.moveSpeed+10;
            tp.DOPlay();
            isPlay = true;
        }
        if(tran ==null)
        {
            tran = planeBase.transform;
        }
        // When the path component has hasOnComplete set, the plane also drifts left at moveSpeed
        // each frame, on top of the tween.
        if (tp.hasOnComplete)
        {
            tran.Translate(Vector3.left * Time.deltaTime * planeBase.plane.moveSpeed, Space.World);
        }
        // Bullets are ended before the object is destroyed, once the plane is 20 pixels left of
        // the screen edge.
        if (Camera.main.WorldToScreenPoint(tran.position).x <= -20)
        {
            planeBase.EndBullet();
            GameObject.Destroy(planeBase.gameObject);
        }
    }

    public void Pause()
    {
        tp.DOPause();
        isPlay = false;
    }
}

public class StraightMove : MoveInterFace
{
    private Transform tran;
    public void Move(PlaneM planeBase)
    {
        if (planeBase.IsDeath) return;
        if (tran == null)
        {
            tran = planeBase.transform;
        }
        // Constant leftward world-space motion; the despawn margin is 50 pixels past the left
        // edge.
        tran.Translate(Vector3.left * planeBase.plane.moveSpeed * Time.deltaTime, Space.World);
        if (Camera.main.WorldToScreenPoint(tran.position).x <= -50)
        {
            planeBase.EndBullet();
            GameObject.Destroy(planeBase.gameObject);
        }
    }
}

public class EliteMove : MoveInterFace
{
    private Transform tran;
    /// <summary>
    /// timer counts seconds spent hovering, isMove marks the exit phase, and isTW makes sure the
    /// bob tween is created once.
    /// </summary>
    private float timer;
    private bool isMove;
    private bool isTW;

    public void Move(PlaneM planeBase)
    {
        if (tran == null)
        {
            tran = planeBase.transform;
        }
        if (planeBase.IsDeath)
        {
            
            tran.DOKill(true);
            return;
        }
        // Slides in from the right until the plane is within 200 pixels of the right edge, then
        // hovers.
        if (Camera.main.WorldToScreenPoint(tran.position).x >= Screen.width-200)
        {
            tran.Translate(Vector3.left * planeBase.plane.moveSpeed * Time.deltaTime, Space.World);
        }
        else
        {
            timer += Time.deltaTime;
            // After 10 seconds of hovering the bob tween is completed and killed, EndBullet is
            // called, and the plane flies off to the left.
            if (timer >= 10)
            {
                isMove = true;
                tran.DOKill(true);
                planeBase.EndBullet();
            }
            if (!isMove)
            {
                if (!isTW)
                {
                    // With SetRelative, DOMoveY bobs minTwY units up or down over maxTwY seconds
                    // and yoyo-loops forever; id 204 uses 1 unit over 2 s instead of 2 units over
                    // 3 s.
                    int minTwY = 2;
                    int maxTwY = 3;
                    if (planeBase.plane.id == 204)
                    {
                        maxTwY = 2;
                        minTwY = 1;
                    }
                    // Even split for direction: rolls 0–49 go up, 50–99 go down.
                    int chance = UnityEngine.Random.Range(0, 100);
                    if (chance < 50)
                    {
                        tran.DOMoveY(minTwY, maxTwY).SetRelative().SetLoops(-1, LoopType.Yoyo);
                    }
                    else
                    {
                        tran.DOMoveY(-minTwY, maxTwY).SetRelative().SetLoops(-1, LoopType.Yoyo);
                    }
                    isTW = true;
                }

            }
            else
            {
                tran.Translate(Vector3.left * planeBase.plane.moveSpeed * Time.deltaTime, Space.World);
            }
        }

        if (Camera.main.WorldToScreenPoint(tran.position).x <= -50)
        {
            planeBase.EndBullet();
            GameObject.Destroy(planeBase.gameObject);
        }

    }
}
public class Boss1Move : MoveInterFace
{
  
    private Transform tran;

    /// <summary>
    /// The first call spawns the QTEBoss1 prefab, calls playMusic(4) and pins the boss at y -3.72.
    /// Later calls scroll it left at GameData.bgSpeed until it is within 200 pixels of the right
    /// edge, then leave it in place.
    /// </summary>
    public void Move(PlaneM planeBase)
    {
        if(tran==null)
        {
            GameObject.Instantiate(Resources.Load<GameObject>("Prefabs/Other/QTEBoss1"));
            Music.Instance().playMusic(4);
            tran = planeBase.transform;
            tran.position = new Vector3(tran.position.x, -3.72f, 0);
        }

        if (Camera.main.WorldToScreenPoint(tran.position).x >= Screen.width - 200)
        {
            planeBase.transform.Translate(Vector3.left * GameData.bgSpeed * Time.deltaTime, Space.World);
        }
       
    }
}
