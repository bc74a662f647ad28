/*
 * Drives the player plane during a level and is called each frame through Move(PlaneM). The first
 * call caches references, stops all firing and places the plane and its wing planes at x -8.
 * StartAnim flies the plane in until it sets isStartMove. After that, touch drags steer the
 * rigidbody velocity. Once every enemy is dead, EndAnim starts two seconds later and steps
 * pathCount through the exit stages.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerMove : MoveInterFace
{
    #region 拖动跟随移动

    /// <summary>
    /// 拖动 主角色
    /// </summary>
    bool isMove;
    /// <summary>
    /// Screen position of the plane when the touch began; its z is reused as the depth for each
    /// ScreenToWorldPoint call.
    /// </summary>
    Vector3 screenPos;
    /// <summary>
    /// Finger-to-plane world offset, so the plane keeps its distance from the finger instead of
    /// jumping under it.
    /// </summary>
    Vector3 offset;
    Camera camera;

    #endregion
    private Transform tran;
    private bool isStartMove;
    private PlaneM plane;
    private int touchIndex;
    /// <summary>
    /// Seconds counted after all enemies die; EndAnim starts at 2.
    /// </summary>
    private float endTimer;
    private Rigidbody myRigidbody;
    /// <summary>
    /// 路径进度
    /// </summary>
    public int pathCount;
    /// <summary>
    /// Set once the exit path has started, so DOPlay runs only once.
    /// </summary>
    public bool isPause;
    private DOTweenPath tp;
    private float timer;
    private Vector3 pos;
    /// <summary>
    /// Guards the one-time win music, HUD move-out and trigger in stage 0.
    /// </summary>
    public bool isEnd = false;
    /// <summary>
    /// Inner model whose forward axis sets the stage-2 flight direction.
    /// </summary>
    private Transform fowPlayer;
    private bool isStartAudio;
    /// <summary>
    /// Entry step: 0 while flying right, 1 while drifting back left.
    /// </summary>
    private int startCount;

    public void Move(PlaneM planeBase)
    {
        // A null tran means setup has not run, so this block runs on the first call only.
        if (tran == null)
        {
            tran = planeBase.transform;
            myRigidbody = tran.GetComponent<Rigidbody>();
            plane = planeBase;
            StartInit();

            PresentPlayer._Instance.EndAllBullet();
            Vector3 rePos = new Vector3(-8f, 0, 0);
            planeBase.transform.position = rePos;
            for (int i = 0; i < WingPlaneManager.Instance.wingPlanes.Count; i++)
            {
                WingPlaneManager.Instance.wingPlanes[i].transform.position = rePos;
            }
        }

        if (isStartMove == false)
        {
            StartAnim();
        }
        else
        {
           if (planeBase.isShapeshifting == 1)
            {
                isMove = false;
                return;
            }
            // Exit needs all enemies dead and the player alive. At 60 fps, endTimer reaches 2
            // after about 120 frames.
            if (LevelManage._instance != null && LevelManage._instance.isEnemyAllDeath && !planeBase.IsDeath)
            {
                endTimer += Time.deltaTime;
                if (endTimer >= 2)
                {
                    EndAnim();
                }
            }
            else
            {
                Move();
            }
        }
    }

    /// <summary>
    /// pathCount stages work as follows. Stage 0 moves the plane to a fixed point. Stage 1 plays
    /// the DOTweenPath until the plane is above the screen. Stage 2 flies along fowPlayer's forward
    /// for 1.5 s. Stage 3 advances to 4, which no branch handles, so EndAnim then does nothing.
    /// </summary>
    private void EndAnim()
    {
        if (pathCount == 0)
        {
            if (isEnd == false)
            {
                Music.Instance().PlayCombatMusic("sd_winhv");
                PresentPlayer._Instance.EndIE();
                GameHUD.Instance.uiMoveOut();
                // Looks up the child named model+"(Clone)" and, inside it, the child named model.
                fowPlayer = tran.Find(plane.plane.model + "(Clone)").Find(plane.plane.model);
                plane.normalanim.SetTrigger("chuChang");
                isEnd = true;
            }
            PresentPlayer._Instance.EndAllBullet();
            //结束时自主回到固定位置(避免一些奇葩的出现界面的地方)
            Vector3 startPos = new Vector3(-3.34f, -0.84f, 0);
            Vector3 dir = (startPos - tran.position).normalized;
            var dis = Vector3.Distance(startPos, tran.position);
            // The stage ends within 0.1 units of the point. Each frame translates by dir times
            // moveSpeed times deltaTime, e.g. about 0.083 units at speed 5 and 60 fps.
            if (dis > 0.1f)
            {
                tran.Translate(dir * Time.deltaTime * plane.plane.moveSpeed);
            }
            else
            {
                pathCount += 1;
            }
        }
        else if (pathCount == 1)
        {
            if (tp == null)
            {
                tp = tran.GetComponent<DOTweenPath>();
                PresentPlayer._Instance.EndAllBullet();
            }
            if (!isPause)
            {
                tran.Find(plane.plane.model + "(Clone)/weiyan").gameObject.SetActive(true);
                tp.DOPlay();
                isPause = true;
                pos = tran.position;
                plane.normalModel = tran.Find(plane.plane.model + "(Clone)").gameObject;
                plane.normalModel.transform.rotation = Quaternion.Euler(0, 270, 0);
            }
            // Ends once the plane's screen y is more than 100 pixels above the top edge. The tween
            // is then paused, the camera Animator gets "end", and the plane is set to a fixed
            // pose.
            if (Camera.main.WorldToScreenPoint(tran.position).y > Screen.height + 100)
            {
                tp = tran.GetComponent<DOTweenPath>();
                PresentPlayer._Instance.EndAllBullet();
                pathCount += 1;
                tp.DOPause();

                Camera.main.GetComponent<Animator>().SetTrigger("end");
                tran.position = new Vector3(0.76f, 3.46f, -11.57f);
                tran.rotation = Quaternion.Euler(312.6007f, 55.55518f, 324.5901f);
                WingPlaneManager.Instance.Deactive();
            }
        }
        else if (pathCount == 2)
        {
            // fowPlayer is set in stage 0, which always runs before this stage.
            tran.Translate(fowPlayer.forward * Time.deltaTime * 15);
            timer += Time.deltaTime;
            if (timer >= 1.5f)
            {
                pathCount += 1;
            }
        }
        else if (pathCount == 3)//飞出结束
        {
            if (GameData.guideProgress == 24)//第24步，打完第2关引导动画再飞一小段（跳抽匙酒）
            {
                GameData.guideProgress += 1;
            }
            GameHUD.Instance.openChoujiang();
            Debug.Log(111);
            pathCount += 1;
        }
    }

    /// <summary>
    /// Caches the main camera for touch math and stops firing on the plane and on each weapon whose
    /// first child has a PlaneM.
    /// </summary>
    void StartInit()
    {
        camera = Camera.main;
        plane.EndBullet();
        for (int i = 0; i < plane.weapansObjs.Count; i++)
        {
            if (plane.weapansObjs[i] != null && plane.weapansObjs[i].transform.GetChild(0).GetComponent<PlaneM>() != null)
            {
                plane.weapansObjs[i].transform.GetChild(0).GetComponent<PlaneM>().EndBullet();
            }
        }
    }

    /// <summary>
    /// 进入开始动画
    /// </summary>
    private void StartAnim()
    {
        // At speed 10, the inbound flight runs at 1.3 times speed, i.e. 13 units per second, until
        // x reaches -0.67.
        if (tran.position.x < -0.67f && startCount == 0)
        {
            tran.Translate(Vector3.right * (plane.plane.moveSpeed + plane.plane.moveSpeed * 0.3f) * Time.deltaTime);
        }
        else if (startCount == 0)
        {
            if (LevelManage._instance.isCreateBoss == false)
            {
                plane.normalanim.SetTrigger("chuChang_2");
                plane.normalanim.SetTrigger("chuChang");
                Music.Instance().PlayCombatMusic("sd_lvhv");
            }

            // startCount 1 makes the plane drift left at half speed until x reaches -3.
            startCount += 1;
            isStartAudio = true;
        }
        else if (tran.position.x > -3 && startCount == 1)
        {
            tran.Translate(Vector3.left * (plane.plane.moveSpeed / 2) * Time.deltaTime);
        }
        else
        {
            // 新手教学就直接进行刷怪不选择僚机啦
            if (GameData.isteaching)
            {
                // Teaching and try-out modes end the entry here without restarting fire or using
                // the stored item.
                PresentPlayer._Instance.isMove = false;
                isStartMove = true;

                tran.Find(plane.plane.model + "(Clone)/weiyan").gameObject.SetActive(false);
                return;
            }
            //如果是试玩状态
            if (TryOutManager._instance != null)
            {
                PresentPlayer._Instance.isMove = false;
                isStartMove = true;

                tran.Find(plane.plane.model + "(Clone)/weiyan").gameObject.SetActive(false);
                // The try-out levelIndex moves from 0 to 1 and from 2 to 3; other values stay.
                if (TryOutManager._instance.levelIndex == 0)
                {
                    TryOutManager._instance.levelIndex = 1;
                }
                else if (TryOutManager._instance.levelIndex == 2)
                {
                    TryOutManager._instance.levelIndex = 3;
                }
                return;
            }
            isStartMove = true;

            if (!plane.IsDeath && plane.isShapeshifting == 0)
            {
                if (PresentPlayer._Instance.weiYan != null)
                {
                    PresentPlayer._Instance.weiYan.Stop();
                }

                PresentPlayer._Instance.StartAllBullet();
            }

            // Spends one stored item from slot 0 on Level(5) and saves at once.
            if (GameData.itemNum[0] > 0)
            {
                plane.Level(5);
                GameData.itemNum[0]--;
                SaveData.save();
            }
            tran.Find(plane.plane.model + "(Clone)/weiyan").gameObject.SetActive(false);

        }
    }

    /// <summary>
    /// 移动
    /// </summary>
    private void Move()
    {
        // Invincible(0.1f) blinks five times with two 0.1 s waits each, giving about 1 s of
        // invincibility while the plane is put back at x -4.3.
        if (Camera.main.WorldToScreenPoint(plane.transform.position).x < -100)//在某些情况下可能会出现在屏幕外的情况
        {
            PresentPlayer._Instance.Invincible(0.1f);
            tran.position = new Vector3(-4.3f, -0.84f, 0);
            return;
        }
        //手指移动处理  
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                OnTeach();
                isMove = true;
                screenPos = camera.WorldToScreenPoint(tran.position);
                offset = tran.position - camera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, screenPos.z));
            }
        }
        // Lifting every finger, or the first finger, ends the drag and stops the body.
        if (Input.touchCount == 0 || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended))
        {
            isMove = false;
            myRigidbody.velocity = Vector3.zero;
        }

        //增加多点触控模式下的操作
        if (Input.touchCount > 0)
        {
            // A still finger resets the offset so that TouchMove's target equals the current
            // position, which makes the velocity near zero.
            if (Input.GetTouch(0).phase == TouchPhase.Stationary)
            {
                offset = tran.position - camera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, screenPos.z));
                myRigidbody.velocity = Vector3.zero;
            }
        }
        if (Input.touchCount > 1)
        {
            if (Input.GetTouch(1).phase == TouchPhase.Stationary)
            {
                // A still second finger also resets the offset, still measured from finger 0.
                offset = tran.position - camera.ScreenToWorldPoint(new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, screenPos.z));
                myRigidbody.velocity = Vector3.zero;
            }
        }

        if (isMove)
        {
            TouchMove();
        }
    }

    /// <summary>
    /// 触摸移动
    /// </summary>
    void TouchMove()
    {
        // Target is the finger's world point plus offset. Past width-30 pixels, x is pinned at
        // 6.327469. Under 30 pixels, x stays put, is nudged by +0.03 below 29 pixels, or is set to
        // -4.675019 from 31 pixels up.
        Vector3 newPos = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y, screenPos.z);
        Vector3 position = camera.ScreenToWorldPoint(newPos) + offset;
        if (camera.WorldToScreenPoint(position).x > Screen.width - 30)
        {
            position.x = 6.327469f;
        }
        else if (camera.WorldToScreenPoint(position).x < 30)
        {
            position.x = tran.position.x;
            if (camera.WorldToScreenPoint(plane.transform.position).x < 29)
            {
                position.x += 0.03f;
            }
            else if (camera.WorldToScreenPoint(plane.transform.position).x >= 31)
            {
                position.x = -4.675019f;
            }
        }

        if (camera.WorldToScreenPoint(position).y > Screen.height - 10)
        {
            position.y = 2.27679f;
        }
        else if (camera.WorldToScreenPoint(position).y < 91)
        {
            position.y = -3;
        }

        // Velocity is 20 times the gap, capped at 60 because 3600 is 60 squared. A gap of 2 gives
        // 40, which is kept; a gap of 5 gives 100, which is cut to 60.
        Vector3 dir = (position - plane.transform.position) * 20.0f;
        if (dir.sqrMagnitude > 3600.0f)
        {//防止飞机速度过快导致卡墙
            dir = (position - plane.transform.position).normalized * 60.0f;
        }
        myRigidbody.velocity = dir;
    }

    /// <summary>
    /// In teaching mode at guide step 4, the first touch closes the drag hint and advances the
    /// guide to step 5.
    /// </summary>
    void OnTeach()
    {
        if (GameData.isteaching && GameData.guideProgress == 4)//第四步
        {
            GuideControl.instance.closeGuideHand_drag();
            GameData.guideProgress += 1;
        }
    }
}
