/*
 * Runs the in-level heads-up display: hero and boss health bars, an eased score counter, the two
 * item buttons that spend stored item counts, and the modal panels for pause, revive, item
 * shortage, win, lose, a timed tap-for-gold round and a six-card reward draw. Update drives every
 * per-frame counter: bar easing, score easing, the staged win tally, the expression and warning
 * timers and the tap-rate check. At level end, openChoujiang and openLose choose between offer
 * packages, the gold round, the card draw or openWin, and closeGold resumes whichever path started
 * it according to the lose flag. Purchases change static GameData counts and then call
 * SaveData.save, while panels stop play through LevelControl's isPause flag.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;
using Spine.Unity;

/// <summary>
/// Scene component that other scripts reach through the static Instance property.
/// </summary>
public class GameHUD : MonoBehaviour {

    public Transform parent;
    /// <summary>
    /// Only indices 1 (feature flag on) and 3 (flag off) are used, as backgrounds for the item-buy
    /// buttons.
    /// </summary>
    public Sprite[] buttonType;
    /// <summary>
    /// Indices 0 to 2 are chosen in init for the buy-all button, and the two later flag checks
    /// there override the first choice.
    /// </summary>
    public Sprite[] quanbulingquType;
    public Image[] itemBuy;
    public Text[] itemPrice;
    public GameObject[] skill;

    public GameObject winDefenObj;
    public GameObject winJinbiObj;
    public Text choujiangPrice;

    //顶部面板、尾部面板
    public GameObject topPanel;
    public GameObject bottomPanel;
    public GameObject pausePanel;
    public Transform pauseObj;

    public GameObject winPanel;
    public Transform winObj;

    public GameObject choujiangPanel;
    public Transform choujiangObj;

    public GameObject losePanel;
    public Transform loseObj;

	public GameObject fuhuoPanel;
	public Transform fuhuoObj;

	public GameObject daojubuzuPanel;
	public Transform daojubuzuObj;

    /// <summary>
    /// Holds three sprites per equipped ID, laid out as zhuangbeiID[0]*3 plus the expression number
    /// 0, 1 or 2 passed to setBiaoqing.
    /// </summary>
    public Sprite[] touxiangSprite;
    public Image touxiang;

    public Text[] itemNum;
    public Text[] daojubuzuItemNum;
    public Text[] loseItemNum;

    public GameObject[] loseObjList;

    public Toggle yinyue;
    public Toggle yinxiao;

    public GameObject goldPanel;
    public GameObject goldClose;
    public GameObject goldStr1;
    public GameObject goldStr2;
    public GameObject goldStr3;
    public GameObject goldLingqu;
    public GameObject goldQueding;
    public Image zhizhen;
    public Text goldNumText;
    /// <summary>
    /// Gold earned in the current tap round, raised by 50 per tap and credited by buyGold.
    /// </summary>
    public int goldNum;
    public GameObject goldPrice;

    public SkeletonGraphic[] choujiangkapai;
    /// <summary>
    /// Returns the component that Awake registered, so callers need this object's Awake to have run
    /// first.
    /// </summary>
    public static GameHUD Instance
    {
        get
        {
            if (GameHUD._instance == null)
            {
                GameHUD._instance = new GameHUD();
            }
            return GameHUD._instance;
        }
    }
    System.Random rand;

    /// <summary>
    /// Per-frame step of the displayed score. -1 means no step has been worked out yet, which lets
    /// a falling score compute its step only once.
    /// </summary>
    private int addDefen = -1;
    private int defen;
    /// <summary>
    /// Score currently shown, which Update moves toward defen each frame.
    /// </summary>
    private int defenTemp;
    /// <summary>
    /// The Max fields are the win-panel totals, the plain fields are the running tally values, and
    /// the add fields are their per-frame steps, all set in openWin.
    /// </summary>
    private int winZuanshiMax;
    private int winZuanshi;
    private int winJinbiMax;
    private int winJinbi;
    private int winDefen;//胜利得分
    private int addJinbi;
    private int addZuanshi;
    private int addDefen1;

    public Image heroHp;
    public GameObject jinggao;

    public GameObject bossHpImage;
    public Sprite[] bossTouxiangSprite;
    public Image bossTouxiang;
    public Image bossHp;
    public Text fenshu;
    public Text winDefenText;
    public Text winJinbiText;
    public Text winShoushengText;
    public Text fuhuoPriceText;

    public GameObject shousheng;
    public GameObject winJixu;

    /// <summary>
    /// chouqu ignores taps until this is true, and this script never sets it.
    /// </summary>
    public bool actionEnd;
    /// <summary>
    /// Free mode: bianshen transforms without spending an item, and openChoujiang routes to offer
    /// packages instead of the reward panels.
    /// </summary>
    public bool mianfeibianshen;

    public GameObject shouzhi;

    private static GameHUD _instance;

    /// <summary>
    /// Frames left before the portrait goes back to expression 0, where 0 or less means idle.
    /// </summary>
    private int biaoqingTime;

    /// <summary>
    /// End-of-level stage: 0 none, 1 end panel opened, 2 tallying score, 3 tallying gold, 4
    /// tallying diamonds, 5 tally done. Update and the guards in openChoujiang read it.
    /// </summary>
    public int win;
    private bool isShousheng;

    /// <summary>
    /// Card the player picked, or -1 before any pick. It also blocks a second pick.
    /// </summary>
    private int choujiangID1;
    /// <summary>
    /// Card that receives the special unowned-item reward, drawn at random from cards other than
    /// choujiangID1.
    /// </summary>
    private int choujiangID2;
    /// <summary>
    /// Per-card flag set to 1 once a card is revealed, so the animation Complete handlers act only
    /// once per card.
    /// </summary>
    private int[] openAll;
    /// <summary>
    /// Reward code per card: 0 gold, 1 diamonds, 2 item slot 2, 3 item slot 1, 4-7 fuwuqi entries,
    /// 8-11 liaoji entries, 12-14 hero entries. Both arrays have 8 slots, but only indices 0 to 5
    /// are used.
    /// </summary>
    private int[] zhongjiangType;
    private int[] zhongjiangNum;
    public Sprite[] choujiangIcon;
    public Image[] jiangpinGuang;
    public Image[] jiangpinIcon;
    public Text[] jiangpinName;
    public GameObject choujiangClose;
    public GameObject quanbugoumai;
    public GameObject quxiao;
    /// <summary>
    /// Accumulated Z angle in degrees for the spinning light behind the special card.
    /// </summary>
    private int rotation;
    /// <summary>
    /// Set when openLose diverts to the gold round, so closeGold knows to come back to the lose
    /// panel.
    /// </summary>
    public bool lose;

    /// <summary>
    /// SaveData.miao value taken when the gold round opens, used by Update's tap-rate check.
    /// </summary>
    private int miao;
    private int dianjicishu;
    public ParticleSystem baojinbi;
    /// <summary>
    /// How the gold round ended: 0 when the needle finished normally, 1 when Update's tap-rate
    /// check ended it. goldTimeEnd and buyGold branch on this value.
    /// </summary>
    private int endType;
    public void Awake()
    {
        // Registers this scene instance so the Instance getter returns it and does not build a new
        // object.
        GameHUD._instance = this;
    }
    void Start()
    {
        init();
    }

    void Update()
    {
        jinggaoUpdata();

        // Steps the boss bar 0.01 per frame toward the target set by setBossHp, so going from full
        // to empty takes about 100 frames.
        if (bossHp.fillAmount > bossHpNum)
        {
            bossHp.fillAmount -= 0.01f;
        }
        if (bossHp.fillAmount < bossHpNum)
        {
            bossHp.fillAmount += 0.01f;
        }

        // A rising score uses the step from setFenshu. For example, defen 200 with 0 shown gives a
        // step of 10, which reaches 200 in 20 frames. A falling score gets its step only here, as
        // a twentieth of the gap. Both paths clamp to defen and reset the step to -1.
        if (defenTemp < defen)
        {
            defenTemp += addDefen;
            if (defenTemp >= defen)
            {
                defenTemp = defen;
                addDefen = -1;
            }
            fenshu.text = "得分:" + defenTemp;
        }
        else if (defenTemp > defen)
        {
            if (addDefen < 0)
            {
                // A falling score only happens when setFenshu gets a negative amount, and that
                // already sets the step to at least 1, so this line runs only if the step was
                // reset in between.
                addDefen = (defenTemp - defen) / 20;
            }
            defenTemp -= addDefen;
            if (defenTemp <= defen)
            {
                defenTemp = defen;
                addDefen = -1;
            }
            fenshu.text = "得分:" + defenTemp;
        }

        // Stage 2 counts the score up, then shows the gold row and moves to 3. Stage 3 counts
        // gold, then goes to 4 if diamonds are owed or straight to 5. Each step is about a
        // thirtieth of its total, with a minimum of 1, so each row takes about 30 frames.
        if (win == 2)
        {
            if (winDefen <= defen)
            {
                winDefen += addDefen1;
                if (winDefen >= defen)
                {
                    winDefen = defen;
                    winJinbiObj.SetActive(true);
                    win = 3;
                }
                winDefenText.text = winDefen + "";
            }
        }
        else if (win == 3)
        {
            if (winJinbi <= winJinbiMax)
            {
                winJinbi += addJinbi;
                if (winJinbi >= winJinbiMax)
                {
                    winJinbi = winJinbiMax;
                    if (isShousheng)
                    {
                        shousheng.SetActive(true);
                        win = 4;
                    }
                    else
                    {
                        winJixu.SetActive(true);
                        win = 5;
                    }
                    // Runs once, when the gold tally finishes, whichever stage comes next.
                    openYindao();
                }
                winJinbiText.text = winJinbi + "";
            }
        }
        else if (win == 4)
        {
            if (winZuanshi <= winZuanshiMax)
            {
                winZuanshi += addZuanshi;
                if (winZuanshi >= winZuanshiMax)
                {
                    winZuanshi = winZuanshiMax;
                    winJixu.SetActive(true);
                    win = 5;
                }
                winShoushengText.text = winZuanshi + "";
            }
        }

        // Puts the default portrait back once an expression set by setBiaoqing has been shown for
        // 80 frames.
        if (biaoqingTime > 0)
        {
            biaoqingTime--;
            if (biaoqingTime <= 0)
            {
                setBiaoqing(0);
            }
        }

        // Ends the gold round early when taps reach 1.5 times the change in SaveData.miao since it
        // opened. For example, opened at 100 and now 104 gives a gap of 4, so 6 taps end it with
        // endType 1. Once goldTimeEnd shows goldClose, this check stops.
        if(goldPanel.activeSelf && !goldClose.activeSelf)
        {
            if(SaveData.miao > miao && dianjicishu >= (SaveData.miao - miao) * 1.5f)
            {
                endType = 1;
                goldTimeEnd();
            }
        }
    }

    public void setBiaoqing(int type)
    {
        // Types 1 and 2 start the 80-frame timer, type 0 shows the default sprite, and any other
        // value changes nothing.
        switch(type)
        {
            case 0:
                touxiang.sprite = touxiangSprite[GameData.zhuangbeiID[0]*3];
                break;
            case 1:
                touxiang.sprite = touxiangSprite[GameData.zhuangbeiID[0]*3+ 1];
                biaoqingTime = 80;
                break;
            case 2:
                touxiang.sprite = touxiangSprite[GameData.zhuangbeiID[0]*3 + 2];
                biaoqingTime = 80;
                break;
        }
    }

    void openYindao()
    {
        // Opens the package only when the guide counter is exactly 90.
        if(GameData.guideProgress == 90)
        {
            Libao.Instance.openLibao11();
        }
    }

    public void openSkill(int id)
    {
        // Any id other than 0 shows the second skill.
        if(id == 0)
        {
            skill[0].SetActive(true);
        }
        else
        {
            skill[1].SetActive(true);
        }
    }

    public void setItemMianfei()
    {
        mianfeibianshen = true;
        // Shows the item-1 button as free and turns on the hint object, while the stored count
        // stays unchanged.
        itemNum[0].text = "免费";
        shouzhi.SetActive(true);
    }

    void init()
    {
        // Skills stay hidden until the guide counter reaches 100. openSkill can show them one at a
        // time before that.
        if(GameData.guideProgress < 100)
        {
            skill[0].SetActive(false);
            skill[1].SetActive(false);
        }
        else
        {
            skill[0].SetActive(true);
            skill[1].SetActive(true);
        }
        // kaiguan_1 picks the button art and price colour. The two checks after it can still
        // replace the buy-all sprite, and moni1 wins over moni2 when both are set.
        if(GameData.kaiguan_1 == 1)
        {
            for(int a=0;a<itemBuy.Length;a++)
            {
                itemBuy[a].sprite = buttonType[1];
                itemPrice[a].color = Color.white;
            }
            quanbugoumai.GetComponent<Image>().sprite = quanbulingquType[0];
        }
        else
        {
            for (int a = 0; a < itemBuy.Length; a++)
            {
                itemBuy[a].sprite = buttonType[3];
                itemPrice[a].color = new Color(0.5f,0.5f,0.5f,0.5f);
            }
            quanbugoumai.GetComponent<Image>().sprite = quanbulingquType[1];
        }
        if (GameData.kaiguan_moni1_17 == 1)
        {
            quanbugoumai.GetComponent<Image>().sprite = quanbulingquType[1];
        }
        else if (GameData.kaiguan_moni2_18 == 1)
        {
            quanbugoumai.GetComponent<Image>().sprite = quanbulingquType[2];
        }
        // Starting positions from which uiMoveCome tweens the top panel to -65 and the bottom
        // panel to 100.
        topPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 70);
        bottomPanel.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -100);

        rand = new System.Random();
        // Reward arrays are created here, so the card draw depends on init having run in Start.
        zhongjiangType = new int[8];
        zhongjiangNum = new int[8];

        if (GameData.yinyue == 1)
        {
            yinyue.isOn = true;
        }
        else
        {
            yinyue.isOn = false;
        }

        if (GameData.yinxiao == 1)
        {
            yinxiao.isOn = true;
        }
        else
        {
            yinxiao.isOn = false;
        }

        uiMoveCome();

        win = 0;

        winShoushengText.text = "x" + GameData.levelData[GameData.guanID].shoushengNum;

        fuhuoPriceText.text = "x" + GameData.fuhuoPrice;

        heroHp.fillAmount = 1;

        defen = 0;
        defenTemp = 0;

        setItemNum();
        setBiaoqing(0);
        // Level type 1 uses boss portrait 1 and type 2 uses portrait 0. Any other type keeps the
        // Image's current sprite.
        if (GameData.levelData[GameData.guanID].type == 1)
        {
            bossTouxiang.sprite = bossTouxiangSprite[1];
        }
        else if (GameData.levelData[GameData.guanID].type == 2)
        {
            bossTouxiang.sprite = bossTouxiangSprite[0];
        }
    }

    public void setFenshu(int num)
    {
        // Adds to the target score and sizes the Update step as a twentieth of the remaining gap,
        // with a minimum of 1. For example, a gap of 35 gives a step of 1, and a gap of 400 gives
        // 20.
        defen += num;
        addDefen = Mathf.Max(1, (defen - defenTemp) / 20);
    }

    public void setItemNum()
    {
        // Text index 0 in each array shows GameData.itemNum[1] (transform) and index 1 shows
        // itemNum[2] (shield), the same slots that bianshen and fanghu spend.
        itemNum[0].text = GameData.itemNum[1] + "";
        itemNum[1].text = GameData.itemNum[2] + "";
        daojubuzuItemNum[0].text = GameData.itemNum[1] + "";
        daojubuzuItemNum[1].text = GameData.itemNum[2] + "";
        loseItemNum[0].text = GameData.itemNum[1] + "";
        loseItemNum[1].text = GameData.itemNum[2] + "";
    }

    public void uiMoveCome()
    {
        topPanel.GetComponent<RectTransform>().DOAnchorPosY(-65, 0.3f).SetEase(Ease.OutQuart);
        bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(100, 0.3f).SetEase(Ease.OutQuart);
    }

    public void uiMoveOut()
    {
        // Reverses uiMoveCome over the same 0.3 seconds, to Y 80 and -150.
        topPanel.GetComponent<RectTransform>().DOAnchorPosY(80, 0.3f).SetEase(Ease.OutQuart);
        bottomPanel.GetComponent<RectTransform>().DOAnchorPosY(-150, 0.3f).SetEase(Ease.OutQuart);
    }

    public void bianshen()
    {
        Music.Instance().playSound(0);
        // During teaching, the item is spent only if one is held, and no shortage panel opens. A
        // successful use advances guideProgress, gives the guide target back to its old parent,
        // hides the guide camera and unpauses the level.
        if(GameData.isteaching)
        {
            if (GameData.itemNum[1] > 0)
            {
                GameData.itemNum[1]--;
                setItemNum();
                SaveData.save();
                PresentPlayer._Instance.StartShapeshifting();
                GameData.guideProgress++; 
                GuideControl.instance.setTargetParentOld(teachingManager._Instance.currentButton);
                GuideControl.instance.p_guideCamera.SetActive(false);
                LevelControl._Instance.isPause = false;
            }
        }
        else
        {
            // Outside teaching, free mode transforms without spending or saving. With no item and
            // no free mode, the shortage flow opens.
            if (GameData.itemNum[1] > 0 || mianfeibianshen)
            {
                if (!mianfeibianshen)
                {
                    GameData.itemNum[1]--;
                    setItemNum();
                    SaveData.save();
                }
                PresentPlayer._Instance.StartShapeshifting();
            }
            else
            {
                openDaojubuzu(0);
            }
        }
    }

    public void fanghu()
    {
        Music.Instance().playSound(0);
        // Same flow as bianshen but for item slot 2, and it has no free mode. The shortage flow is
        // opened with type 0, the same as bianshen.
        if (GameData.isteaching)
        {
            if (GameData.itemNum[2] > 0)
            {
                GameData.itemNum[2]--;
                setItemNum();
                SaveData.save();
                PresentPlayer._Instance.StartShield(6);
                GameData.guideProgress++;
                GuideControl.instance.setTargetParentOld(teachingManager._Instance.currentButton);
                GuideControl.instance.p_guideCamera.SetActive(false);
                LevelControl._Instance.isPause = false;
            }
        }
        else
        {
            if (GameData.itemNum[2] > 0)
            {
                GameData.itemNum[2]--;
                setItemNum();
                SaveData.save();
                PresentPlayer._Instance.StartShield(6);
            }
            else
            {
                openDaojubuzu(0);
            }
        }
    }

	public void FuHuo()
	{
		// Revive costs fuhuoPrice diamonds and also grants 1 transform and 2 shield items. The
		// panel is hidden right away through closeFuhuo1, without the shrink tween, before play
		// resumes and the player revives.
		if (GameData.diamond >= GameData.fuhuoPrice)
		{
			GameData.diamond -= GameData.fuhuoPrice;
			GameData.itemNum[1]++;
			GameData.itemNum[2]+=2;
			GameData.Instance.openTips("变身道具+1");
			GameData.Instance.openTips("护盾道具+2");
			setItemNum();
			SaveData.save();
			closeFuhuo1();
			LevelControl._Instance.isPause = false;
			PresentPlayer._Instance.Resurgence();
		}
		else
		{
			// With too few diamonds, the diamond store opens and the revive panel stays up.
			GameData.openDiamond();
		}
	}

    public void chonglai()
    {
        Music.Instance().playSound(0);
        // Restarts by loading the scene named "Level0_0" through LoadLevel.
        LoadLevel.loadLevel("Level0_0");
    }

    public void setHeroHp(float num)
    {
        // Tweens the bar to num over 0.2 seconds, where num is a fill fraction between 0 and 1.
        heroHp.DOFillAmount(num, 0.2f);
    }

    public void openJinggao()
    {
        Music.Instance().playSound(31);
		jinggao.SetActive(true);
        // Starting at 0 arms jinggaoUpdata, which hides the warning after 200 Update frames.
        // Calling this again restarts the count, and -1 means idle.
        jinggaoTime = 0;
    }
    int jinggaoTime=-1;
    void jinggaoUpdata()
    {
        if (jinggaoTime > -1)
        {
            jinggaoTime++;
            if(jinggaoTime >= 200)
            {
                jinggaoTime = -1;
				jinggao.SetActive(false);
            }
        }
    }

    public void openBossHp()
    {
        bossHpImage.SetActive(true);
    }

    public void closeBossHp()
    {
        bossHpImage.SetActive(false);
    }

    private float bossHpNum = 1;
    public void setBossHp(float num)
    {
        // Only records the target. Update eases the visible bar toward it.
        bossHpNum = num;
    }

    public void openPause()
    {
        Music.Instance().playSound(0);
        // Play is paused before the panel pops in with a 0.3-second bounce from zero scale.
        LevelControl._Instance.isPause = true;
        pausePanel.SetActive(true);
        pauseObj.localScale = Vector3.zero;
        pauseObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
    }

    public void closePause()
    {
        Music.Instance().playSound(0);
        // isPause stays true until the shrink tween finishes and closePause1 clears it.
        pauseObj.DOScale(0,0.3f).SetEase(Ease.InBack).OnComplete(closePause1);
    }

    void closePause1()
    {
        LevelControl._Instance.isPause = false;
        pausePanel.SetActive(false);
    }

    public void setYinyue()
    {
        // Passes the toggle itself to GameData, which reads its state.
        GameData.setYinyue(yinyue);
    }

    public void setYinxiao()
    {
        GameData.setYinxiao(yinxiao);
    }

    public void openWin()
    {
        // Gold total = level gold + score / 50, so 100 level gold and a score of 1000 give 120.
        // The steps are total / 30 with a minimum of 1: 33 for the score, 4 for gold, and 1 for a
        // diamond reward of 5.
        Music.Instance().PauseMusic();
        Music.Instance().playSound(24);
        Music.Instance().playSound(27);
        win = 2;
        winJinbiMax = GameData.levelData[GameData.guanID].gold + defen / 50;
        winZuanshiMax = GameData.levelData[GameData.guanID].shoushengNum;
        winDefen = 0;
        winJinbi = 0;
        winZuanshi = 0;
        addDefen1 = defen / 30;
        addJinbi = winJinbiMax / 30;
        addZuanshi = winZuanshiMax / 30;
        if (addDefen1 < 1)
        {
            addDefen1 = 1;
        }
        if (addJinbi < 1)
        {
            addJinbi = 1;
        }
        if (addZuanshi < 1)
        {
            addZuanshi = 1;
        }
        // Gold is credited in full here, before the tally animation shows it.
        GameData.gold += winJinbiMax;
        LevelControl._Instance.isPause = true;
        winPanel.SetActive(true);
        // levelType 0 reads star, and any other type reads starYX. A value of 1 awards the
        // shoushengNum diamonds and moves the rows to make room for the diamond row.
        if (GameData.levelType == 0)
        {
            if (GameBean.levelBean[GameData.guanID].star == 1)
            {
                isShousheng = true;
                shousheng.SetActive(true);
                winDefenObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-44, -15);
                winJinbiObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-44, -44);
                GameData.diamond += GameData.levelData[GameData.guanID].shoushengNum;
            }
            else
            {
                isShousheng = false;
                shousheng.SetActive(false);
                winDefenObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-44, -55);
                winJinbiObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-44, -96);
            }
            // Only after the guide (counter above 100) is the level marked 2, and the next level,
            // if there is one, goes from 0 to 1.
            if (GameData.guideProgress > 100)
            {
                GameBean.levelBean[GameData.guanID].star = 2;
                if (GameData.guanID < GameData.levelData.Count - 1)
                {
                    if (GameBean.levelBean[GameData.guanID + 1].star == 0)
                    {
                        GameBean.levelBean[GameData.guanID + 1].star = 1;
                    }
                }
                // Level index 5 with the draw feature on also grants one choujiangjuan and shows
                // the reward popup.
                if(GameData.guanID == 5 && GameData.kaiguan_choujiang_20 == 1)
                {
                    GameData.choujiangjuan++;
                    GameData.openHuode(0, 101);
                }
            }
        }
        else
        {
            if (GameBean.levelBean[GameData.guanID].starYX == 1)
            {
                isShousheng = true;
                shousheng.SetActive(true);
                winDefenObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-44, -15);
                winJinbiObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-44, -44);
                GameData.diamond += GameData.levelData[GameData.guanID].shoushengNum;
            }
            else
            {
                isShousheng = false;
                shousheng.SetActive(false);
                winDefenObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-44, -55);
                winJinbiObj.GetComponent<RectTransform>().anchoredPosition = new Vector2(-44, -96);
            }
            if (GameData.guideProgress > 100)
            {
                GameBean.levelBean[GameData.guanID].starYX = 2;
                if (GameData.guanID < GameData.levelData.Count - 1)
                {
                    if (GameBean.levelBean[GameData.guanID + 1].starYX == 0)
                    {
                        GameBean.levelBean[GameData.guanID + 1].starYX = 1;
                    }
                }
            }
        }
        // The SetActive calls after this block override the earlier ones, so the panel always
        // opens with only the score row. Update reveals the gold row, the diamond row and the
        // continue button as the tally moves on.
        if(GameData.guideProgress > 100)
        {
            winJixu.SetActive(true);
        }
        else
        {
            winJixu.SetActive(false);
        }
        winDefenObj.SetActive(true);
        winJinbiObj.SetActive(false);
        shousheng.SetActive(false);
        winJixu.SetActive(false);
        SaveData.save();
    }

    public void closeWin()
    {
        closeWin1();
    }

    void closeWin1()
    {
        winPanel.SetActive(false);
    }

    public void openChoujiang()
    {
        // In free mode, levels 2, 4, 6 and 8 open an offer package, and every other level opens
        // nothing.
        if (mianfeibianshen)
        {
            switch(GameData.guanID)
            {
                case 2:
                    Libao.Instance.openLibao3();
                    break;
                case 4:
                    Libao.Instance.openLibao4();
                    break;
                case 6:
                    Libao.Instance.openLibao5();
                    break;
                case 8:
                    Libao.Instance.openLibao6();
                    break;
            }
        }
        else
        {
            // The gold round opens only from stage 0, and it sets win to 1. closeGold later opens
            // the card draw or the win panel.
            if (GameData.kaiguan_qiangjinbi_21 == 1 && win == 0)
            {
                LevelControl._Instance.isPause = true;
                openGold();
                win = 1;
            }
            else if (GameData.kaiguan_MM_shenhe == 1 && GameData.guanID > 0 && GameData.guanID % 2 == 0)
            {
                if (win > 0)
                {
                    return;
                }
                win = 1;
                Music.Instance().playSound(28);
                LevelControl._Instance.isPause = true;
                openAll = new int[8];
                choujiangID1 = -1;
                choujiangID2 = -1;
                choujiangPanel.SetActive(true);
                choujiangObj.localScale = Vector3.zero;
                choujiangObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
            }
            else if (GameData.kaiguan_11 == 1)
            {
                if (win > 0)
                {
                    return;
                }
                win = 1;
                Music.Instance().playSound(28);
                LevelControl._Instance.isPause = true;
                openAll = new int[8];
                choujiangID1 = -1;
                choujiangID2 = -1;
                choujiangPanel.SetActive(true);
                choujiangObj.localScale = Vector3.zero;
                choujiangObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
            }
            else
            {
                openWin();
            }
        }
        // Runs on every path, including free mode and openWin.
        choujiangPrice.color = GameData.getColor();
    }

    public void closeChoujiang()
    {
        Music.Instance().playSound(0);
        choujiangObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeChoujiang1);
        // The win panel opens right away while the card panel is still shrinking.
        openWin();
    }

    void closeChoujiang1()
    {
        choujiangPanel.SetActive(false);
    }

    public void chouqu(int id)
    {
        // Taps are ignored until actionEnd is set and while a card is already picked.
        if (!actionEnd)
        {
            return;
        }
        if (choujiangID1 > -1)
        {
            return;
        }
        Music.Instance().playSound(26);
        choujiangID1 = id;
		choujiangkapai[id].AnimationState.SetAnimation(0,"action_3",false);
		// A Complete handler is added on each accepted pick. The openAll check makes its body run
		// only on the first completion for this card.
		choujiangkapai[id].AnimationState.Complete += ((state,index,loopCount)=>{
			if(openAll[id] == 0)
			{
				choujiangkapai[id].AnimationState.SetAnimation(0,"action_4",true);
				// Starts flipping the other five cards. Their handlers run when each flip
				// finishes, which is after the code below has set choujiangID2 and every reward,
				// so they read the final values.
				openItemAll();
				openAll[id] = 1;
				// The picked card's reward is granted and saved at once inside randItem.
				randItem(0,id);
				// Draws indices 0 to 5 until one differs from the pick, which always ends because
				// five other cards exist.
				while(true)
				{
					choujiangID2 = rand.Next(0, 6);
					if (choujiangID2 != choujiangID1)
					{
						break;
					}
				}
				randItem(1,choujiangID2);

				// A type above 0 means randItem found an unowned item. Its name comes from the
				// matching table: type 4-7 maps to fuwuqiData 1-4, 8-11 to liaojiData 1-4 and
				// 12-14 to heroData 2-4, so type 13 reads heroData[3].
				if (zhongjiangType[choujiangID2] > 0)
				{
					jiangpinIcon[choujiangID2].sprite = choujiangIcon[zhongjiangType[choujiangID2]];
					switch (zhongjiangType[choujiangID2])
					{
                        case 4:
                        case 5:
                        case 6:
                        case 7:
                            jiangpinName[choujiangID2].text = GameData.fuwuqiData[zhongjiangType[choujiangID2] - 3].name;
                            break;
                        case 8:
                        case 9:
                        case 10:
                        case 11:
                            jiangpinName[choujiangID2].text = GameData.liaojiData[zhongjiangType[choujiangID2] - 7].name;
                            break;
                        case 12:
                        case 13:
                        case 14:
                            jiangpinName[choujiangID2].text = GameData.heroData[zhongjiangType[choujiangID2] - 10].name;
                            break;
                    }

                    for (int a=0;a<6;a++)
					{
						if(a != choujiangID1 && a != choujiangID2)
						{
							randItem(2,a);
							jiangpinIcon[a].sprite = choujiangIcon[zhongjiangType[a]];
							jiangpinName[a].text = "x" + zhongjiangNum[a];
						}
					}
				}
				else
				{
                    // When no unowned item was found, the special card also gets a plain filler,
                    // so all five unpicked cards show type 2 rewards.
                    for (int a = 0; a < 6; a++)
                    {
                        if (a != choujiangID1)
                        {
                            randItem(2, a);
                            jiangpinIcon[a].sprite = choujiangIcon[zhongjiangType[a]];
                            jiangpinName[a].text = "x" + zhongjiangNum[a];
                        }
                    }
                }

                // With the review flag, a cancel button shows and buy-all moves left to X -90.
                // Otherwise the close button shows and buy-all is centred.
                if (GameData.kaiguan_MM_shenhe == 1)
                {
                    quxiao.SetActive(true);
                    quanbugoumai.GetComponent<RectTransform>().localPosition = new Vector2(-90, quanbugoumai.GetComponent<RectTransform>().localPosition.y);
                }
                else
                {
                    choujiangClose.SetActive(true);
                    quanbugoumai.GetComponent<RectTransform>().localPosition = new Vector2(0, quanbugoumai.GetComponent<RectTransform>().localPosition.y);
                }


				jiangpinIcon[id].gameObject.SetActive(true);
				jiangpinName[id].gameObject.SetActive(true);

				jiangpinIcon[id].sprite = choujiangIcon[zhongjiangType[id]];
				jiangpinName[id].text = "x" + zhongjiangNum[id];
				quanbugoumai.SetActive(true);
			}
		});
    }

    void openItemAll()
    {
        Music.Instance().playSound(26);
        // b copies the loop index so each lambda keeps its own card.
        for (int a = 0; a < 6; a++)
        {
            int b = a;
            if (a != choujiangID1)
            {
				choujiangkapai[a].AnimationState.SetAnimation(0,"action_1",false);
				choujiangkapai[a].AnimationState.Complete += ((state,index,loopCount)=>{
					if(openAll[b] == 0)
					{
						choujiangkapai[b].AnimationState.SetAnimation(0,"action_2",true);
                        if(b == choujiangID2)
                        {
                            // Only unlockable items (type above 3) get the spinning light.
                            if (zhongjiangType[choujiangID2] > 3)
                            {
                                jiangpinGuang[b].gameObject.SetActive(true);
                                StartCoroutine(setRotation());
                            }
                        }
						jiangpinIcon[b].gameObject.SetActive(true);
						jiangpinName[b].gameObject.SetActive(true);
						openAll[b] = 1;
					}
				});
            }
        }
    }

    /// <summary>
    /// Adds 5 degrees after each 0.01-second wait, which Unity runs at most once per frame. The
    /// loop never ends on its own.
    /// </summary>
    IEnumerator setRotation()
    {
        while(true)
        {
            yield return new WaitForSeconds(0.01f);
            rotation += 5;
            jiangpinGuang[choujiangID2].GetComponent<RectTransform>().rotation = Quaternion.Euler(new Vector3(0,0,rotation));
        }
    }

    void randItem(int type,int id)
    {
        // Defaults of type 0 and count 999 stay in place whenever no branch below assigns a value.
        zhongjiangType[id] = 0;
        zhongjiangNum[id] = 999;

        if (type == 0)
        {
            // Type 0: a uniform row from winChoujiang1Data. The level's zhang (0-3) picks the
            // column, and the +1 makes the count range inclusive because Random.Next excludes its
            // upper bound. A zhang outside 0-3 keeps the defaults, which the switch then grants as
            // 999 gold.
            int num = rand.Next(0,GameData.winChoujiang1Data.Count);
            switch (GameData.levelData[GameData.guanID].zhang)
            {
                case 0:
                    zhongjiangType[id] = GameData.winChoujiang1Data[num].zhang1ID;
                    zhongjiangNum[id] = rand.Next(GameData.winChoujiang1Data[num].zhang1Num[0], GameData.winChoujiang1Data[num].zhang1Num[1] + 1);
                    break;
                case 1:
                    zhongjiangType[id] = GameData.winChoujiang1Data[num].zhang2ID;
                    zhongjiangNum[id] = rand.Next(GameData.winChoujiang1Data[num].zhang2Num[0], GameData.winChoujiang1Data[num].zhang2Num[1] + 1);
                    break;
                case 2:
                    zhongjiangType[id] = GameData.winChoujiang1Data[num].zhang3ID;
                    zhongjiangNum[id] = rand.Next(GameData.winChoujiang1Data[num].zhang3Num[0], GameData.winChoujiang1Data[num].zhang3Num[1] + 1);
                    break;
                case 3:
                    zhongjiangType[id] = GameData.winChoujiang1Data[num].zhang4ID;
                    zhongjiangNum[id] = rand.Next(GameData.winChoujiang1Data[num].zhang4Num[0], GameData.winChoujiang1Data[num].zhang4Num[1] + 1);
                    break;
            }
            // Only this type grants its reward immediately. Rewards of other types are granted
            // only by buyAllOk.
            switch (zhongjiangType[id])
            {
                case 0:
                    GameData.gold += zhongjiangNum[id];
                    GameData.Instance.openTips("金币" + zhongjiangNum[id]);
                    break;
                case 1:
                    GameData.diamond += zhongjiangNum[id];
                    GameData.Instance.openTips("钻石" + zhongjiangNum[id]);
                    break;
                case 2:
                    GameData.itemNum[2] += zhongjiangNum[id];
                    GameData.Instance.openTips("护盾" + zhongjiangNum[id]);
                    break;
                case 3:
                    GameData.itemNum[1] += zhongjiangNum[id];
                    GameData.Instance.openTips("变身" + zhongjiangNum[id]);
                    break;
            }
            Music.Instance().playSound(3);
            SaveData.save();
        }
        else if (type == 1)
        {
            // Type 1: tries up to 20 random entries, looking for an id in 4-14 whose item is not
            // owned yet (yongyou below 1). Ids outside 4-14 count as owned. If no unowned item is
            // found, the defaults remain, and chouqu's type > 0 check sends it down the filler
            // path.
            int tries = 0;
            int num = rand.Next(0,GameData.winChoujiang2Data.Count);
            while (true)
            {
                bool owned = true;
                tries++;
                switch (GameData.winChoujiang2Data[num].id)
                {
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        if (GameBean.fuwuqiBean[GameData.winChoujiang2Data[num].id - 3].yongyou < 1)
                        {
                            owned = false;
                        }
                        break;
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                        if (GameBean.liaojiBean[GameData.winChoujiang2Data[num].id - 7].yongyou < 1)
                        {
                            owned = false;
                        }
                        break;
                    case 12:
                    case 13:
                    case 14:
                        if (GameBean.heroBean[GameData.winChoujiang2Data[num].id - 10].yongyou < 1)
                        {
                            owned = false;
                        }
                        break;
                    default:
                        break;
                }
                if (!owned)
                {
                    zhongjiangType[id] = GameData.winChoujiang2Data[num].id;
                    zhongjiangNum[id] = 1;
                    break;
                }
                if(tries >= 20)
                {
                    break;
                }
                num = rand.Next(0, GameData.winChoujiang2Data.Count);
            }
        }
        else
        {
            // Type 2: a uniform entry with a fixed count from the table.
            int num = rand.Next(0, GameData.winChoujiang3Data.Count);
            zhongjiangType[id] = GameData.winChoujiang3Data[num].id;
            zhongjiangNum[id] = GameData.winChoujiang3Data[num].num;
        }

    }

    public void buyAll()
    {
        // Requests billing item 12. buyAllOk applies the rewards.
        SdkControl.onBilling(12);
    }

    public void buyAllOk()
    {
        for(int a=0;a<6;a++)
        {
            // The picked card is skipped because randItem already granted it. Unlock types set
            // yongyou, isLock and isNew to 1 on the item they index.
            if (a != choujiangID1)
            {
                switch (zhongjiangType[a])
                {
                    case 0:
                        GameData.gold += zhongjiangNum[a];
                        break;
                    case 1:
                        GameData.diamond += zhongjiangNum[a];
                        break;
                    case 2:
                        GameData.itemNum[2] += zhongjiangNum[a];
                        break;
                    case 3:
                        GameData.itemNum[1] += zhongjiangNum[a];
                        break;
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        GameBean.fuwuqiBean[zhongjiangType[a] - 3].yongyou = 1;
                        GameBean.fuwuqiBean[zhongjiangType[a] - 3].isLock = 1;
                        GameBean.fuwuqiBean[zhongjiangType[a] - 3].isNew = 1;
                        break;
                    case 8:
                    case 9:
                    case 10:
                    case 11:
                        GameBean.liaojiBean[zhongjiangType[a] - 7].yongyou = 1;
                        GameBean.liaojiBean[zhongjiangType[a] - 7].isLock = 1;
                        GameBean.liaojiBean[zhongjiangType[a] - 7].isNew = 1;
                        break;
                    case 12:
                    case 13:
                    case 14:
                        GameBean.heroBean[zhongjiangType[a] - 10].yongyou = 1;
                        GameBean.heroBean[zhongjiangType[a] - 10].isLock = 1;
                        GameBean.heroBean[zhongjiangType[a] - 10].isNew = 1;
                        break;
                }
            }
        }
        GameData.Instance.openTips("奖励已全部获取");
        SaveData.save();
        // Closing the card panel also opens the win panel.
        closeChoujiang();
    }

	public void openFuhuo()
	{
        Music.Instance().playSound(30);
		LevelControl._Instance.isPause = true;
		fuhuoPanel.SetActive(true);
		fuhuoObj.localScale = Vector3.zero;
		fuhuoObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
	}
	public void closeFuhuo()
	{
		Music.Instance().playSound(0);
		fuhuoObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeFuhuo1);
		// Turning down the revive goes straight to the lose flow while the panel shrinks.
		openLose();
	}
	void closeFuhuo1()
	{
		fuhuoPanel.SetActive(false);
	}

    public void openLose()
    {
        LevelControl._Instance.isPause = true;
        // With the gold round on, the first call runs the round and returns. closeGold calls back
        // in with lose set, and that call shows the lose panel.
        if (GameData.kaiguan_qiangjinbi_21 == 1)
        {
            if (!lose)
            {
                lose = true;
                openGold();
                return;
            }
        }
        Music.Instance().playSound(25);
        losePanel.SetActive(true);
        if (GameData.kaiguan_8 == 1)
        {
            int num = -1;
            // Finds the first unowned hero from index 2 up to Count-2. If there is one, it tries
            // up to 21 random picks among indices 2 to 4 and falls back to the first one found.
            // Heroes 2, 3 and 4 map to offers 4, 5 and 6, and any other index offers nothing.
            for (int a = 2; a < GameData.heroData.Count - 1; a++)
            {
                if (GameBean.heroBean[a].yongyou == 0)
                {
                    num = a;
                    break;
                }
            }
            if (num > -1)
            {
                int tries = 0;
                int candidate = 0;
                while (true)
                {
                    tries++;
                    candidate = rand.Next(2, 5);
                    if (GameBean.heroBean[candidate].yongyou == 0)
                    {
                        num = candidate;
                        break;
                    }
                    if(tries > 20)
                    {
                        break;
                    }
                }
                switch (num)
                {
                    case 2:
                        Libao.Instance.openLibao4();
                        break;
                    case 3:
                        Libao.Instance.openLibao5();
                        break;
                    case 4:
                        Libao.Instance.openLibao6();
                        break;
                }
            }
        }
    }

    public void closeLose()
    {
        Music.Instance().playSound(0);
        closeLose1();
    }

    void closeLose1()
    {
        losePanel.SetActive(false);
    }

    public void openLoseObj()
    {
        // Turns on every object in loseObjList.
        for (int a = 0; a < loseObjList.Length; a++)
        {
            loseObjList[a].SetActive(true);
        }
    }

	public void openDaojubuzu(int type)
	{
        // Type 0 with kaiguan_10 shows an offer package in place of the shortage panel and does
        // not pause.
        if(GameData.kaiguan_10 == 1 && type == 0)
        {
            Libao.Instance.openLibao8();
        }
        else
        {
            LevelControl._Instance.isPause = true;
            daojubuzuPanel.SetActive(true);
            daojubuzuObj.localScale = Vector3.zero;
            daojubuzuObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
        }
    }

	public void closeDaojubuzu()
	{
		Music.Instance().playSound(0);
		// As with pause, play resumes only when the shrink finishes, in closeDaojubuzu1.
		daojubuzuObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeDaojubuzu1);
	}

	void closeDaojubuzu1()
	{
		LevelControl._Instance.isPause = false;
		daojubuzuPanel.SetActive(false);
	}

	public void buyItem(int type)
	{
		Music.Instance().playSound(0);
		// type indexes both GameData.itemPrice and itemNum. Type 1 shows the transform message and
		// every other type shows the shield message.
		if (GameData.diamond >= GameData.itemPrice[type])
		{
			GameData.diamond -= GameData.itemPrice[type];
			if(type == 1)
			{
				GameData.itemNum[type] ++;
				GameData.Instance.openTips("变身道具+1");
			}
			else
			{
				GameData.itemNum[type] ++;
				GameData.Instance.openTips("护盾道具+1");
			}
			setItemNum();
			SaveData.save();
		}
		else
		{
			GameData.openDiamond();
		}
	}

    void openGold()
    {
        // Resets the round, and the reward and price objects stay hidden. goldClose was just
        // hidden, so the check below always passes and the needle starts a 5-second full turn that
        // ends in goldTimeEnd.
        miao = SaveData.miao;
        dianjicishu = 0;
        endType = 0;
        goldPanel.SetActive(true);
        goldClose.SetActive(false);
        goldStr1.SetActive(true);
        goldStr2.SetActive(false);
        goldStr3.SetActive(false);
        goldLingqu.SetActive(true);
        goldQueding.SetActive(false);
        goldPrice.SetActive(false);
        goldNum = 0;
        goldNumText.text = "x" + 0;
        if(!goldClose.activeSelf)
        {
            // goldTimeEnd also runs when this turn finishes after Update has ended the round
            // early, and then it repeats the endType 1 settings.
            zhizhen.transform.DOLocalRotate(new Vector3(0,0,-360), 5, RotateMode.FastBeyond360).OnComplete(goldTimeEnd);
        }
    }

    public void qiangjinbi()
    {
        // Each tap adds 50 gold, so 12 taps give 600, and each tap also counts toward Update's
        // tap-rate check.
        goldNum += 50;
        goldNumText.text = "x" + goldNum;
        dianjicishu++;
        baojinbi.Play();
    }

    void goldTimeEnd()
    {
        // endType 0 shows the gold tapped in. endType 1 shows a fixed 36000 with its price, which
        // buyGold sells through billing.
        if(endType == 0)
        {
            goldClose.SetActive(true);
            goldStr1.SetActive(false);
            goldStr2.SetActive(true);
            goldLingqu.SetActive(false);
            goldQueding.SetActive(true);
            goldNumText.text = "x" + goldNum;
        }
        else
        {
            goldClose.SetActive(true);
            goldStr1.SetActive(false);
            goldStr3.SetActive(true);
            goldLingqu.SetActive(false);
            goldQueding.SetActive(true);
            goldPrice.SetActive(true);
            goldNumText.text = "x" + 36000;
        }
    }

    public void buyGold()
    {
        if(endType == 0)
        {
            // Only a normal end credits the tapped gold and closes. An early end goes to billing
            // item 3 and leaves the panel open.
            GameData.gold += Instance.goldNum;
            closeGold();
        }
        else
        {
            SdkControl.onBilling(3);
        }
    }

    public void closeGold()
    {
        goldPanel.SetActive(false);
        // From the lose path, openLose now sees lose set and shows the lose panel. From the win
        // path, kaiguan_11 opens the card draw without the win guard, and any other case opens the
        // win panel.
        if (this.lose)
        {
            openLose();
        }
        else
        {
            if (GameData.kaiguan_11 == 1)
            {
                Music.Instance().playSound(28);
                LevelControl._Instance.isPause = true;
                openAll = new int[8];
                choujiangID1 = -1;
                choujiangID2 = -1;
                choujiangPanel.SetActive(true);
                choujiangObj.localScale = Vector3.zero;
                choujiangObj.DOScale(1, 0.3f).SetEase(Ease.OutBounce);
            }
            else
            {
                openWin();
            }
        }
    }

    public void backMap()
    {
        // Leaving is blocked with a message until the guide counter reaches 100.
        if (GameData.guideProgress < 100)
        {
            GameData.Instance.openTips("请将教学进行完毕噢！");
            return;
        }
        // Guide counter exactly 100, or level 0 with guideProgressUI 1, returns to the lobby.
        if (GameData.guideProgress == 100 || (GameData.guanID == 0 && GameData.guideProgressUI == 1))
        {
            backLobby();
        }
        else
        {
            Music.Instance().playSound(1);
            // Non-zero game types and non-zero levels that are multiples of 3 go to the lobby, and
            // others go to the map. For example, level 6 goes to the lobby and level 4 to the map.
            if (Lobby.gameType > 0 || (GameData.guanID > 0 && GameData.guanID % 3 == 0))
            {
                LoadLevel.loadLevel(LoadLevel.SceneName.Lobby + "");
            }
            else
            {
                LoadLevel.loadLevel(LoadLevel.SceneName.Map + "");
            }
        }
    }

    public void backLobby()
    {
        Music.Instance().playSound(1);
        LoadLevel.loadLevel(LoadLevel.SceneName.Lobby + "");
    }

    public void backLobbyUp()
    {
        Music.Instance().playSound(1);
        // Same as backLobby, but it sets Lobby.up before the load so the lobby scene can read it.
        Lobby.up = true;
        LoadLevel.loadLevel(LoadLevel.SceneName.Lobby + "");
    }
}
