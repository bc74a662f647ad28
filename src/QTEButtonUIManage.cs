/*
 * Runs three quick-time-event modes on the HUD canvas: ordered taps on a chain of five buttons, a
 * rapid-tap panel, and a single button. Each starter records qteType and resets winType to 0. The
 * spawned QTEButtonItemInfo components or the QTEContinuousCkickPanel later write 1 for failure or
 * 2 for success into winType on the singleton. Update then runs the cleanup for the recorded mode
 * on every frame where winType is non-zero, until a starter resets it. Buttons and panels are
 * loaded from Resources and parented to the canvas found through GameHUD.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class QTEButtonUIManage : MonoBehaviour
{
    #region =========QTE=========
    private static QTEButtonUIManage _instance;
    public static QTEButtonUIManage _Instance
    {
        get
        {
            return _instance;
        }
        private set { }
    }
    /// <summary>
    /// 按钮生成间隔
    /// </summary>
    private float createInterval = 0.3f;
    /// <summary>
    /// 按钮存活时间
    /// </summary>
    private float vanishTime = 3f;
    private Canvas canvas;
    /// <summary>
    /// Looks up the canvas on first use and caches it, so GameHUD.Instance must exist by the time a
    /// QTE starts.
    /// </summary>
    private Canvas Canvas
    {
        get
        {
            if (canvas == null)
            {
                canvas = GameHUD.Instance.parent.GetComponent<Canvas>();
            }
            return canvas;
        }
    }
    [HideInInspector]
    public int winType;//1失败 2胜利
    private bool isCreateButton;
    public Vector3[,] griddings = new Vector3[7, 3] ;
    private List<QTEButtonItemInfo> qteButtonList;
    private GameObject ContinuousButton;
    private QteType qteType;
    public GameObject continuousClickEffect;
    void Awake()
    {
        _instance = this;
    }
    void Start()
    {
    }
    /// <summary>
    /// Returns the button lifetime times 21, which is 63 seconds with the default of 3.
    /// </summary>
    public float Timer()
    {
        return vanishTime * 21;
    }
    // Update is called once per frame
    void Update()
    {
        // Cleanup repeats every frame while winType stays non-zero. Both result methods tolerate
        // this, because the list is cleared and a destroyed panel reads as null afterwards. The
        // OneClick mode has no cleanup here, since its button hides itself.
        if (winType != 0)
        {
            switch (qteType)
            { 
                case QteType.OrderClick:
                    OrderClickResult(winType);
                    break;
                case QteType.ContinuousClick:
                    ContinuousClickResult(winType);
                    break;
                case QteType.OneClick:

                    break;
            }

        }
    }
    public void OrderClickButtonFun()
    {
        // Refills the 7 by 3 grid before each round, because OrderClickButton marks used cells
        // with Vector3.zero. Cell [0,0] is (-270, -90) and cell [6,2] is (390, 130), and no cell
        // works out to zero, so zero can only mean used.
        for (int i = 0; i < griddings.GetLength(0); ++i)
        {
            for (int j = 0; j < griddings.GetLength(1); ++j)
            {
                griddings[i, j] = new Vector3(-380 + (i + 1) * 110, -200 + (j + 1) * 110);
            }
        }
        qteType = QteType.OrderClick;
        winType = 0;
        StartCoroutine(OrderClickButton());
    }
    public void ContinuousClick()
    {
        qteType = QteType.ContinuousClick;
        winType = 0;
        // Loads the rapid-tap panel prefab, attaches it to the canvas, and centers it at unit
        // scale; the panel's own component then decides the result.
        GameObject button = Resources.Load<GameObject>("Prefabs/QteUI/ContinuousCkick");
        ContinuousButton = Instantiate(button);
        ContinuousButton.transform.SetParent(Canvas.transform);
        ContinuousButton.GetComponent<RectTransform>().anchoredPosition3D = new Vector3(0, 0, 0);
        ContinuousButton.GetComponent<RectTransform>().localScale = Vector3.one;
    }
    public QTEButtonItemInfo OneClick(Vector3 pos)
    {
        qteType = QteType.OneClick;
        winType = 0;
        // Spawns one button at pos with no chain links, so its first release reports a win and a
        // timeout reports failure. The component is returned to the caller.
        GameObject temp = Resources.Load<GameObject>("Prefabs/QteUI/Button");
        GameObject tempButton = Instantiate(temp);
        tempButton.transform.SetParent(Canvas.transform);
        tempButton.transform.localScale = Vector3.one;
        tempButton.GetComponent<RectTransform>().anchoredPosition = pos;
        QTEButtonItemInfo info= tempButton.AddComponent<QTEButtonItemInfo>();
        info.current.existTime = vanishTime;
        return info;
    }
    /// <summary>
    ///  依次点击按钮
    /// </summary>
    /// <returns></returns>
    IEnumerator OrderClickButton()
    {
        // Shows the Text prefab for one second, then spawns five buttons 0.3 seconds apart, so the
        // last appears 1.2 seconds after the first. Each button lives 3 seconds from its own
        // Start.
        winType = 0;
        qteButtonList = new List<QTEButtonItemInfo>();
        GameObject buttonTemp = Resources.Load<GameObject>("Prefabs/QteUI/Button");
        GameObject buttonText = Resources.Load<GameObject>("Prefabs/QteUI/Text");
        GameObject text = Instantiate(buttonText);
        text.transform.SetParent(Canvas.transform);
        text.transform.localScale = new Vector3(1, 1, 1);
        yield return new WaitForSeconds(1f);
        Destroy(text);
        for (int i = 0; i < 5; i++)
        {

            GameObject obj = Instantiate(buttonTemp);
            obj.transform.SetParent(Canvas.transform);
            obj.GetComponent<RectTransform>().localScale = Vector3.one;
            obj.GetComponent<RectTransform>().localPosition = new Vector3(0, 0, 0);

            bool isFuzhi = false;
            // Draws random cells until an unused one turns up; with 21 cells and five buttons per
            // round a free cell always remains. The anchored position comes from the loop index,
            // from -300 for the first button to 300 for the fifth in steps of 150 along one row,
            // while the chosen cell is only marked used.
            do
            {
                int r = UnityEngine.Random.Range(0, griddings.GetLength(0));
                int c = UnityEngine.Random.Range(0, griddings.GetLength(1));
                if (griddings[r, c] != Vector3.zero)
                {
                    obj.GetComponent<RectTransform>().anchoredPosition = new Vector3(-300 + i * 150, 0, 0);
                    griddings[r, c] = Vector3.zero;
                    isFuzhi = true;
                }
            } while (!isFuzhi);
            QTEButtonItemInfo bi = obj.AddComponent<QTEButtonItemInfo>();
            bi.current.existTime = vanishTime;
            // Links each new button to the previous one in both directions. A release then counts
            // only once the previous button was clicked, and only the fifth button, which has no
            // next, reports a win.
            if (i - 1 >= 0)
            {
                bi.current.first = qteButtonList[i - 1].current;
                qteButtonList[i - 1].current.next = bi.current;
            }
            qteButtonList.Add(bi);
            yield return new WaitForSeconds(createInterval);
        }
    }
    /// <summary>
    /// order 点击结束事件
    /// </summary>
    /// <param name="type"></param>
    private void OrderClickResult(int type)
    {
        // Also stops the spawning coroutine, so a result reached mid-spawn ends the round without
        // further buttons. Buttons that are already hidden are destroyed as well.
        StopAllCoroutines();

        for (int i = 0; i < qteButtonList.Count; i++)
        {
            Destroy(qteButtonList[i].gameObject);
        }
        qteButtonList.Clear();
    }
    /// <summary>
    /// 点击
    /// </summary>
    private void ContinuousClickResult(int Type)
    {
        if (ContinuousButton != null)
        {
            Destroy(ContinuousButton);
        }
    }
    /// <summary>
    /// 重置
    /// </summary>
    protected virtual void OnDisable()
    {
        // Disabling the manager mid-spawn leaves the round with however many buttons were already
        // created.
        StopAllCoroutines();
    }
   #endregion
   
}

/// <summary>
/// A rapid-tap meter. Each touch start adds 5 to clickCount while the count decays by 3 per second.
/// Reaching clickNum (100) before the timer runs out sets winType to 2, and running out sets 1.
/// Both results re-enable the main camera's Animator, so Camera.main must carry one.
/// </summary>
public class QTEContinuousCkickPanel :MonoBehaviour
{
    public Image i_timerImage;//时间条
    public Image i_clickImage;//点击进度
    public Text timeText;//时间文本
    private float timer;//当前定时器
    public float residueTime;//剩余时间
    private float clickCount;//点击次数
    private float clickNum = 100;
    public GameObject[] shoushi;//点击友好提示
    public GameObject effect;//点击效果
    /// <summary>
    /// 加载的时候初始化
    /// </summary>
    void Awake()
    {

    }
    // Use this for initialization
    void Start()
    {
        timer = residueTime;//初始化

    }

    // Update is called once per frame
    void Update()
    {
        timeText.text = timer.ToString("f1") + "秒";
        i_timerImage.fillAmount = timer / residueTime;//时间条滚动
        i_clickImage.fillAmount = clickCount / clickNum;//点击次数滚动条滚动
        // The timer and the decay freeze once the count is reached or a result is set. In teaching
        // mode the timer never falls, so only a win can end the panel. Example: over 5 seconds the
        // decay removes 15, so about 23 taps are needed instead of 20.
        if (clickCount < clickNum && 0==QTEButtonUIManage._Instance.winType)
        {
            if(!GameData.isteaching) timer -= Time.deltaTime;
            clickCount -= Time.deltaTime * 3;
            if (clickCount < 0)
                clickCount = 0;
            if (timer < 0)
                timer = 0;
        }

        for (int i = 0; i < Input.touchCount; i++)
        {
            if (Input.GetTouch(i).phase != TouchPhase.Began)
                continue;
            if (effect != null)
            {
                Instantiate(effect);
            }
            if (Input.GetTouch(i).phase == TouchPhase.Began&& 0==QTEButtonUIManage._Instance.winType)
            {
                clickCount += 5;
            }
            // Every new touch shakes the camera and spawns the effect even after a result is set;
            // only the count increase checks winType.
            Camera.main.DOShakePosition(1f, new Vector3(3f, 3f, 3f),10,90f);
        }
        //点击次数达到 胜利
        if (timer>0&&clickCount >=clickNum)
        {
            // This branch returns before the failure check and keeps writing winType 2 on later
            // frames, because the timer no longer falls.
            Debug.Log("胜利了");
            Camera.main.GetComponent<Animator>().enabled = true;
            QTEButtonUIManage._Instance.winType = 2;
            return;
        }
        //失败
        if (timer <= 0)
        {
            Debug.Log("失败了");
            Camera.main.GetComponent<Animator>().enabled = true;
            QTEButtonUIManage._Instance.winType = 1;
            // On failure the panel removes itself after 2 seconds.
            Destroy(gameObject,2f);
        }
    }
}
