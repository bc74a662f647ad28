/*
 * Runs one tutorial conversation. setData loads the lines for an id, hides both portraits and
 * names, and fades in the first speaker. LateUpdate then types the current line one character
 * every nextTime seconds. A tap sent to next first completes the typing; otherwise it fades out
 * the speaker, moves to the next line and fades in its speaker. After the last line, endTalk
 * advances the guide and destroys the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class TalkingControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened panel.
    /// </summary>
    public static TalkingControl instance;
    //区分是谁说的话
    public GameObject backLeft;
    public GameObject backRight;
    //左边的text
    public Text talkTxt;
    //右边的text
    public Text talkTxt2;
    //立绘
    public Image tx1, tx2;
    public Text name1, name2;


    /// <summary>
    /// Indexed by the parsed talkPic value, which also indexes Talk.Instance.talkName, so both must
    /// list characters in the same order.
    /// </summary>
    public Sprite[] txSprite;


    /// <summary>
    /// Index of the current line in data.talkID; the code here only ever raises it.
    /// </summary>
    private int talkIndex = 0;
    private int txtIndex;
    private float times;

    private bool isStart;

    RectTransform tx1_rt, tx2_rt;    //头像的RectTransform
    private Talk.TalkData data;


    [HideInInspector]
    public bool isDoTalkLeftBackFinish;
    [HideInInspector]
    public bool isDoTalkRightBackFinish;
    public float nextTime = 0.1f;
    public float waitTime = 1.5f;
    int talkLength;

    public void Awake()
    {
        instance = this;
    }


    public void LateUpdate()
    {


        if (!isStart)
            return;


        if (talkIndex >= data.talkID.Length)
        {
            return;
        }


        // Runs while txtIndex is at most the length, so the full line is shown once and then the
        // index steps past it, which ends the typing. With nextTime 0.1, a 20-character line fills
        // in about 2 seconds.
        if (txtIndex <= Talk.Instance.getTalkTxt(data.talkID[talkIndex]).Length)
        {

            talkTxt.text = Talk.Instance.getTalkTxt(data.talkID[talkIndex]).Substring(0, txtIndex);
            talkTxt2.text = Talk.Instance.getTalkTxt(data.talkID[talkIndex]).Substring(0, txtIndex);


            // The current prefix is still drawn, but characters only advance while one of the
            // flags is true.
            if (!isDoTalkLeftBackFinish && !isDoTalkRightBackFinish)
            {
                return;
            }
            times += Time.deltaTime;

            if (times >= nextTime)
            {
                times = 0;
                txtIndex++;
            }
        }
    }




    //点击下一句话的方法
    public void next()
    {

        if (!isStart)
            return;


        if (talkIndex >= data.talkID.Length)
        {
            return;
        }


        if (!isDoTalkLeftBackFinish && !isDoTalkRightBackFinish)
        {
            return;
        }


        if (talkIndex < talkLength)
        {

            // A tap during typing jumps to the end: the whole line shows on the next frame, and a
            // second tap then advances.
            if (txtIndex < Talk.Instance.getTalkTxt(data.talkID[talkIndex]).Length)
            {

                txtIndex = Talk.Instance.getTalkTxt(data.talkID[talkIndex]).Length;
                return;

            }
        }



        times = 0;
        txtIndex = 0;

        // Clearing both flags pauses typing and blocks taps on the next line until a flag is set
        // again.
        isDoTalkLeftBackFinish = false;
        isDoTalkRightBackFinish = false;

        // A talkPicDir of "0" selects the left set (tx1, name1, backLeft) and "1" the right set.
        if (data.talkPicDir[talkIndex] == "0")
        {
            tx1.DOFade(0, 0.5f);
            name1.DOFade(0, 0.5f);
        }
        else if (data.talkPicDir[talkIndex] == "1")
        {
            tx2.DOFade(0, 0.5f);
            name2.DOFade(0, 0.5f);
        }


        if (talkIndex < talkLength)
        {
            talkIndex++;
        }
        backLeft.SetActive(false);
        backRight.SetActive(false);

        if (talkIndex >= talkLength)
        {
            talkTxt.text = string.Empty;
            talkTxt2.text = string.Empty;
            endTalk();
            return;
        }

        // When talkPic is "-1", no portrait is faded in for this line.
        if (data.talkPic[talkIndex] != "-1")
        {
            if (data.talkPicDir[talkIndex] == "0")
            {
                tx1.DOFade(1, 0.5f);
                // The speaker's back panel appears only once the 0.5-second name fade completes.
                name1.DOFade(1, 0.5f).OnComplete(() =>
                {
                    backLeft.SetActive(true);
                    isDoTalkLeftBackFinish = true;


                });
                int intpic = int.Parse(data.talkPic[talkIndex]);
                if (intpic != -1)
                {

                    tx1.sprite = txSprite[intpic];
                    name1.text = Talk.Instance.talkName[intpic];
                }
            }
            else if (data.talkPicDir[talkIndex] == "1")
            {
                tx2.DOFade(1, 0.5f);
                name2.DOFade(1, 0.5f).OnComplete(() =>
                {

                    backRight.SetActive(true);
                    isDoTalkRightBackFinish = true;


                });
                int intpic = int.Parse(data.talkPic[talkIndex]);
                if (intpic != -1)
                {
                    tx2.sprite = txSprite[intpic];
                    name2.text = Talk.Instance.talkName[intpic];
                }
            }
        }
    }

    public delegate void talkFinishDelegate();

    public static event talkFinishDelegate finishTalking;
    void endTalk()
    {

        if (GuideControl.instance.isGuideRun)
        {

            // Each finished conversation advances the guide by one step; reaching 101 hides the
            // guide camera and calls into the lobby.
            GameData.guideProgress++;

            switch (GameData.guideProgress)
            {
                case 101:
                    GuideControl.instance.p_guideCamera.SetActive(false);
                    Lobby.Instance.openXiangqing(1);
                    Lobby.Instance.buyAll();
                    break;

                default:
                    break;
            }
        }


        Destroy(gameObject);
    }

    void startTalk()
    {

        isStart = true;

    }

    public void setData(string id)
    {
        data = Talk.Instance.getTalkData(id);

        talkLength = data.talkID.Length;
        talkTxt.text = string.Empty;
        talkTxt2.text = string.Empty;

        tx1_rt = tx1.rectTransform;
        tx2_rt = tx2.rectTransform;


        // Portraits and names start fully transparent so that DOFade can bring them up to alpha 1.
        tx1.color = new Color(1, 1, 1, 0);
        tx2.color = new Color(1, 1, 1, 0);

        name1.color = new Color(1, 1, 1, 0);
        name2.color = new Color(1, 1, 1, 0);

        backLeft.SetActive(false);
        backRight.SetActive(false);

        startTalk();
        // Fades in the first line's speaker; a talkPic of -1 still fades it in but keeps the
        // sprite and name already set.
        if (data.talkPicDir[talkIndex] == "0")
        {
            tx1.DOFade(1, 0.5f);
            name1.DOFade(1, 0.5f).OnComplete(() =>
            {
                backLeft.SetActive(true);
                isDoTalkLeftBackFinish = true;
            });
            int intpic = int.Parse(data.talkPic[talkIndex]);
            if (intpic != -1)
            {

                tx1.sprite = txSprite[intpic];
                name1.text = Talk.Instance.talkName[intpic];
            }
        }
        else if (data.talkPicDir[talkIndex] == "1")
        {
            tx2.DOFade(1, 0.5f);
            name2.DOFade(1, 0.5f).OnComplete(() =>
            {
                backRight.SetActive(true);
                isDoTalkRightBackFinish = true;
            });
            int intpic = int.Parse(data.talkPic[talkIndex]);
            if (intpic != -1)
            {
                tx2.sprite = txSprite[intpic];
                name2.text = Talk.Instance.talkName[intpic];
            }
        }
    }
}
