/*
 * Drives the pop-up gift-pack panels and two notice dialogs, and grants the rewards when a pack is
 * bought. Each openLibaoN first restyles the pack buttons through getCs from GameData switches. It
 * then either hands the pack to SdkControl.onBilling or shows libaoPlane with libao[N-1] popping
 * in through a DOTween scale. Billing or UI buttons call buyLibaoN, and buyLibaoOKN applies the
 * reward and calls the matching closeLibaoN, which tweens the panel out and lets closeLibao hide
 * everything. Static counters and the libaoOpen flag are shared with other scripts, while
 * daojuBumai, buyZiyuan and libao11 carry state between an open, its buy and its close.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.UI;

public class Libao : MonoBehaviour {

	/// <summary>
	/// Notice counters start at 1 and are decremented on every open with no floor, so repeated
	/// opens push them below zero; being static, they keep their values across scene loads.
	/// </summary>
	public static int gonggaoNum = 1;
	public static int zhuanpanNum = 1;

    public Transform parent;

    /// <summary>
    /// Two header pictures for the item pack; openLibao8 uses index 0 when the lottery switch is
    /// off and index 1 when it is on.
    /// </summary>
    public Sprite[] daojulibaoSprite;

    public Image daojulibao;

    public Sprite[] buyType;
    public Sprite[] closeType;

    /// <summary>
    /// Parallel arrays: getCs indexes buy, close, price and quxiao with the same i, so each of them
    /// needs at least close.Length entries.
    /// </summary>
    public Image[] buy;
	public GameObject[] shou;
	public Image[] close;
	public Text[] price;
    public Image[] quxiao;

    public GameObject libaoPlane;
    /// <summary>
    /// Pack roots indexed 0 to 11 by openLibao1 through openLibao12; closeLibao deactivates all of
    /// them at once.
    /// </summary>
    public Transform[] libao;

    /// <summary>
    /// Static flag that is true from the moment a pack panel opens until closeLibao or
    /// closeLibao10a hides it, readable by other scripts without an instance.
    /// </summary>
    public static bool libaoOpen;

    public GameObject gonggaoPanel;
    public Transform gonggaoObj;
    public Text gonggaoText;

    public GameObject dazhuanpanGonggao;
    public Transform dazhuanpanGonggaoObj;
    public Text dazhuanpanText;

    /// <summary>
    /// Guide target for the tutorial pack's buy button; nextGuide moves it under the guide overlay
    /// and closeLibao11 moves it back.
    /// </summary>
    public Transform yindao_jiaoxuelibaoBuy;

    private static Libao _instance;
    /// <summary>
    /// Returns the scene object registered in Awake; the fallback branch is reached only when no
    /// Libao has woken yet.
    /// </summary>
    public static Libao Instance
    {
        get
        {
            if (_instance == null)
                _instance = new Libao();
            return _instance;
        }
    }
    
    //在game开始前初始化manager
    public void Awake()
    {
        _instance = this;
    }

    // Use this for initialization
    void Start () {
	
	}
    /// <summary>
    /// Restyles the pack buttons from GameData switches. Every openLibaoN calls it first, so switch
    /// changes show on the next open. Later steps overwrite earlier ones, so their order decides
    /// which sprite wins.
    /// </summary>
    void getCs()
    {
		if (GameData.kaiguan_1 == 1)
		{
			// Base sprites apply only to the first buy.Length-3 entries; with 12 buttons, indices
			// 0 to 8 change and 9 to 11 keep their scene sprites.
			for (int i = 0; i < buy.Length-3; i++)
			{
				buy[i].sprite = buyType[0];
				close[i].sprite = closeType[0];
				price [i].color = GameData.getColor ();
			}
		} else
		{
			for (int i = 0; i < buy.Length-3; i++)
			{
				buy[i].sprite = buyType[1];
				close[i].sprite = closeType[1];
				price [i].color = GameData.getColor ();
			}
		}
		// Hands are reset to hidden on each call, so a mode that turned them on does not leave
		// them showing after the switch changes.
		for (int i = 0; i < shou.Length; i++)
		{
			shou [i].SetActive (false);
		}
		// Mode overrides run after the base loop and replace the sprites of buttons 0 to 5 and 7,
		// leaving button 6 with its base sprite and showing every hand.
		if (GameData.kaiguan_moni1_17 == 1)
		{
			buy [0].sprite = buyType[1];
			buy [1].sprite = buyType [1];
			buy [2].sprite = buyType [1];
			buy [3].sprite = buyType [1];
			buy [4].sprite = buyType [1];
			buy [5].sprite = buyType [1];
			buy [7].sprite = buyType [1];
			for (int i = 0; i < shou.Length; i++)
			{
				shou [i].SetActive (true);
			}
		} else if (GameData.kaiguan_moni2_18 == 1)
		{
			// In this mode buttons 0, 1 and 7 get sprite 2, and buttons 2 to 5 get sprite 3.
			buy [0].sprite = buyType[2];
			buy [1].sprite = buyType [2];
			buy [2].sprite = buyType [3];
			buy [3].sprite = buyType [3];
			buy [4].sprite = buyType [3];
			buy [5].sprite = buyType [3];
			buy [7].sprite = buyType [2];
			for (int i = 0; i < shou.Length; i++)
			{
				shou [i].SetActive (true);
			}
		}
		// Resizing runs after all sprite choices, so each button takes the size of its final
		// sprite.
		for (int i = 0; i < buy.Length-3; i++)
		{
			buy [i].SetNativeSize ();
		}
		// With this switch on, cancel images replace close images, each button's parent moves to x
		// -150 and price text becomes 55 points. Otherwise close images return, the parent sits at
		// x 0 and price text is 18 points; y stays 73 either way.
		if (GameData.kaiguan_MM_shenhe == 1)
		{
			for (int i = 0; i < close.Length; i++)
			{
				close [i].gameObject.SetActive (false);
				quxiao [i].gameObject.SetActive (true);
				buy [i].transform.parent.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (-150f, 73f);
				price [i].fontSize = 55;
			}
		}  else
		{
			for (int i = 0; i < close.Length; i++)
			{
				close [i].gameObject.SetActive (true);
				quxiao [i].gameObject.SetActive (false);
				buy [i].transform.parent.GetComponent<RectTransform> ().anchoredPosition = new Vector2 (0f, 73f);
				price [i].fontSize = 18;
			}
		}
    }

	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Pops the notice panel in from zero scale over 0.3 s with an overshoot ease and uses up one
    /// count of gonggaoNum.
    /// </summary>
    public void openGonggao()
    {
        gonggaoNum--;
        gonggaoPanel.SetActive(true);
        gonggaoObj.localScale = Vector3.zero;
        gonggaoObj.DOScale(1, 0.3f).SetEase(Ease.OutBack);
    }
    public void closeGonggao()
    {
        Music.Instance().playSound(0);
        // The panel is deactivated only in the tween's completion callback, so it stays visible
        // while shrinking.
        gonggaoObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeGonggao1);
    }
    /// <summary>
    /// Chains the next dialog after the notice: the wheel notice if its count is above zero and the
    /// lottery switch is on, otherwise the lobby's pack. Example: with zhuanpanNum 1 and the switch
    /// at 1, the wheel notice opens and the count drops to 0, so the next notice close goes to
    /// Lobby.openLibao.
    /// </summary>
    void closeGonggao1()
    {
        gonggaoPanel.SetActive(false);
		if (zhuanpanNum > 0 && GameData.kaiguan_choujiang_20 == 1)
        {
            openZhuanpanGonggao();
        }else
        {
            Lobby.Instance.openLibao();
        }
    }
    public void openZhuanpanGonggao()
    {
        zhuanpanNum--;
        dazhuanpanGonggao.SetActive(true);
        dazhuanpanGonggaoObj.localScale = Vector3.zero;
        dazhuanpanGonggaoObj.DOScale(1, 0.3f).SetEase(Ease.OutBack);
    }
    public void closeZhuanpanGonggao()
    {
        dazhuanpanGonggaoObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeZhuanpanGonggao1);
    }
    void closeZhuanpanGonggao1()
    {
        dazhuanpanGonggao.SetActive(false);
    }

    /// <summary>
    /// Hides the wheel notice at once, without the shrink tween, because a scene load follows;
    /// Map.dazhuanpan is set before the load so the Map scene can read it.
    /// </summary>
    public void goDazhuanpan() {
        closeZhuanpanGonggao1();
        Music.Instance().playSound(0);
        Map.dazhuanpan = true;
        LoadLevel.loadNewLevel(LoadLevel.SceneName.Map.ToString());
    }

    /// <summary>
    /// When kaiguan_2 is 1 the panel is skipped and billing starts at once, with the same code
    /// buyLibao1 sends. buyZiyuan is cleared here so the shop step in closeLibao1 depends only on
    /// what happens after this open.
    /// </summary>
    public void openLibao1()
    {
        getCs();
        buyZiyuan = false;
        if(GameData.kaiguan_2==1){
            SdkControl.onBilling(2);
        }else{
            libaoOpen = true;
			libaoPlane.SetActive(true);
			libao[0].gameObject.SetActive(true);
			libao[0].localScale = Vector3.zero;
			libao[0].DOScale(1, 0.3f).SetEase(Ease.OutBack);
        }
        
    }
    public void closeLibao1()
    {
        // The shop opens at once, while the pack panel is still shrinking; closeLibao runs only
        // when the 0.3 s tween ends.
        libao[0].DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeLibao);
        if (GameData.kaiguan_3==1 && !buyZiyuan)
        {
            Shop.Instance.openShop(0);
        }
    }

    public void openLibao2()
    {
        getCs();
        buyZiyuan = false;
        if (GameData.kaiguan_2 == 1) {
            SdkControl.onBilling(6);
        } else {
            libaoOpen = true;
			libaoPlane.SetActive(true);
			libao[1].gameObject.SetActive(true);
			libao[1].localScale = Vector3.zero;
			libao[1].DOScale(1, 0.3f).SetEase(Ease.OutBack);
        }
        
    }
    public void closeLibao2()
    {
        libao[1].DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeLibao);
        if (GameData.kaiguan_3 == 1 && !buyZiyuan)
        {
            Shop.Instance.openShop(1);
        }
    }

    public void openLibao3()
    {
        getCs();
        if (GameData.kaiguan_2 == 1) {
            SdkControl.onBilling(8);
        } else {
            libaoOpen = true;
			libaoPlane.SetActive(true);
			libao[2].gameObject.SetActive(true);
			libao[2].localScale = Vector3.zero;
			libao[2].DOScale(1, 0.3f).SetEase(Ease.OutBack);
        }
        
    }
    public void closeLibao3()
    {
        libao[2].DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeLibao);
        // Runs only in a level HUD with the free-transform flag set. If hero 1 is owned, it
        // becomes the equipped hero in slot 0, the old hero is unequipped and the change is saved.
        // Either way the flag is cleared and the lottery opens, so this branch runs once per flag.
        if (GameHUD.Instance != null && GameHUD.Instance.mianfeibianshen)
        {
            if (GameBean.heroBean[1].yongyou == 1)
            {
                GameBean.heroBean[GameData.zhuangbeiID[0]].zhuangbei = 0;
                GameBean.heroBean[1].zhuangbei = 1;
                GameData.zhuangbeiID[0] = 1;
                SaveData.save();
                GameHUD.Instance.mianfeibianshen = false;
                GameHUD.Instance.openChoujiang();
            }
            else
            {
                GameHUD.Instance.mianfeibianshen = false;
                GameHUD.Instance.openChoujiang();
            }
        }
        // In the lobby under either simulation switch, a hero tab left on an unowned hero is
        // switched back to the equipped hero in slot 0.
        if (Lobby.Instance!=null)
        {
            if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1)
            {
                if (GameBean.heroBean[Lobby.Instance.heroID].yongyou == 0)
                {
                    Lobby.Instance.tabHero(GameData.zhuangbeiID[0]);
                }
            }
        }
    }

    public void openLibao4()
    {
        getCs();
        if (GameData.kaiguan_2 == 1) {
            SdkControl.onBilling(9);
        } else {
            libaoOpen = true;
			libaoPlane.SetActive(true);
			libao[3].gameObject.SetActive(true);
			libao[3].localScale = Vector3.zero;
			libao[3].DOScale(1, 0.3f).SetEase(Ease.OutBack);
        }
        
    }
    /// <summary>
    /// Same flow as closeLibao3, but for hero 2, plus the Map pop-up when kaiguan_5 is on;
    /// closeLibao5 and closeLibao6 repeat it for heroes 3 and 4.
    /// </summary>
    public void closeLibao4()
    {
        libao[3].DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeLibao);
        if (Map.Instance != null && GameData.kaiguan_5 == 1)
        {
            Map.Instance.openYingchuang();
        }
        if (GameHUD.Instance != null && GameHUD.Instance.mianfeibianshen)
        {
            if (GameBean.heroBean[2].yongyou == 1)
            {
                GameBean.heroBean[GameData.zhuangbeiID[0]].zhuangbei = 0;
                GameBean.heroBean[2].zhuangbei = 1;
                GameData.zhuangbeiID[0] = 2;
                SaveData.save();
                GameHUD.Instance.mianfeibianshen = false;
                GameHUD.Instance.openChoujiang();
            }
            else
            {
                GameHUD.Instance.mianfeibianshen = false;
                GameHUD.Instance.openChoujiang();
            }
        }
        if (Lobby.Instance != null)
        {
            if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1)
            {
                if (GameBean.heroBean[Lobby.Instance.heroID].yongyou == 0)
                {
                    Lobby.Instance.tabHero(GameData.zhuangbeiID[0]);
                }
            }
        }
    }

    public void openLibao5()
    {
        getCs();
        if (GameData.kaiguan_2 == 1) {
            SdkControl.onBilling(10);
        } else {
            libaoOpen = true;
			libaoPlane.SetActive(true);
			libao[4].gameObject.SetActive(true);
			libao[4].localScale = Vector3.zero;
			libao[4].DOScale(1, 0.3f).SetEase(Ease.OutBack);
        }
       
    }
    public void closeLibao5()
    {
        libao[4].DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeLibao);
        if (Map.Instance != null && GameData.kaiguan_5 == 1)
        {
            Map.Instance.openYingchuang();
        }
        if (GameHUD.Instance != null && GameHUD.Instance.mianfeibianshen)
        {
            if (GameBean.heroBean[3].yongyou == 1)
            {
                GameBean.heroBean[GameData.zhuangbeiID[0]].zhuangbei = 0;
                GameBean.heroBean[3].zhuangbei = 1;
                GameData.zhuangbeiID[0] = 3;
                SaveData.save();
                GameHUD.Instance.mianfeibianshen = false;
                GameHUD.Instance.openChoujiang();
            }
            else
            {
                GameHUD.Instance.mianfeibianshen = false;
                GameHUD.Instance.openChoujiang();
            }
        }
        if (Lobby.Instance != null)
        {
            if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1)
            {
                if (GameBean.heroBean[Lobby.Instance.heroID].yongyou == 0)
                {
                    Lobby.Instance.tabHero(GameData.zhuangbeiID[0]);
                }
            }
        }
    }

    public void openLibao6()
    {
        getCs();
        if (GameData.kaiguan_2 == 1) {
            SdkControl.onBilling(11);
        } else {
            libaoOpen = true;
			libaoPlane.SetActive(true);
			libao[5].gameObject.SetActive(true);
			libao[5].localScale = Vector3.zero;
			libao[5].DOScale(1, 0.3f).SetEase(Ease.OutBack);
        }
        
    }
    public void closeLibao6()
    {
        libao[5].DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeLibao);
        if (Map.Instance != null && GameData.kaiguan_5 == 1)
        {
            Map.Instance.openYingchuang();
        }
        if (GameHUD.Instance != null && GameHUD.Instance.mianfeibianshen)
        {
            if (GameBean.heroBean[4].yongyou == 1) {
                GameBean.heroBean[GameData.zhuangbeiID[0]].zhuangbei = 0;
                GameBean.heroBean[4].zhuangbei = 1;
                GameData.zhuangbeiID[0] = 4;
                SaveData.save();
                GameHUD.Instance.mianfeibianshen = false;
                GameHUD.Instance.openChoujiang();
            } else {
                GameHUD.Instance.mianfeibianshen = false;
                GameHUD.Instance.openChoujiang();
            }
        }
        if (Lobby.Instance != null)
        {
            if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1)
            {
                if (GameBean.heroBean[Lobby.Instance.heroID].yongyou == 0)
                {
                    Lobby.Instance.tabHero(GameData.zhuangbeiID[0]);
                }
            }
        }
    }
    public void openLibao7()
    {
        getCs();
        if (GameData.kaiguan_2 == 1) {
            SdkControl.onBilling(13);
        } else {
            libaoOpen = true;
			libaoPlane.SetActive(true);
			libao[6].gameObject.SetActive(true);
			libao[6].localScale = Vector3.zero;
			libao[6].DOScale(1, 0.3f).SetEase(Ease.OutBack);
        }
        
    }
    /// <summary>
    /// Unpauses the level only when a HUD exists, since LevelControl is reached here only inside a
    /// level.
    /// </summary>
    public void closeLibao7()
    {
        libao[6].DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeLibao);
        if (GameHUD.Instance != null)
        {
            LevelControl._Instance.isPause = false;
        }
    }

    /// <summary>
    /// daojuBumai is set true on open and cleared by buyLibao8 or closeLibao10a, so closeLibao8 can
    /// tell a dismissal from a purchase.
    /// </summary>
    public void openLibao8()
    {
        getCs();
        daojuBumai = true;
		if (GameData.kaiguan_choujiang_20 == 0)
        {
            daojulibao.sprite = daojulibaoSprite[0];
        }
        else
        {
            daojulibao.sprite = daojulibaoSprite[1];
        }
        if (GameData.kaiguan_2 == 1) {
            SdkControl.onBilling(16);
        } else {
            libaoOpen = true;
			libaoPlane.SetActive(true);
			libao[7].gameObject.SetActive(true);
			libao[7].localScale = Vector3.zero;
			libao[7].DOScale(1, 0.3f).SetEase(Ease.OutBack);
        }
        
    }
    public void closeLibao8()
    {
        libao[7].DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeLibao);
        if (GameHUD.Instance != null)
        {
            LevelControl._Instance.isPause = false;
            // Opens the item-shortage prompt only when kaiguan_10 is on and no purchase was
            // started since the open.
            if (GameData.kaiguan_10 == 1 && daojuBumai)
            {
                GameHUD.Instance.openDaojubuzu(1);
            }
        }
    }
    public void openLibao9()
    {
        getCs();
        if (GameData.kaiguan_2 == 1) {
            SdkControl.onBilling(16);
        } else {
            libaoOpen = true;
			libaoPlane.SetActive(true);
			libao[8].gameObject.SetActive(true);
			libao[8].localScale = Vector3.zero;
			libao[8].DOScale(1, 0.3f).SetEase(Ease.OutBack);
        }
        
    }
    public void closeLibao9()
    {
        libao[8].DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeLibao);
    }

    /// <summary>
    /// Packs 10 to 12 never go to billing on open; they always show their panel.
    /// </summary>
    public void openLibao10()
    {
        getCs();
        libaoOpen = true;
        libaoPlane.SetActive(true);
        libao[9].gameObject.SetActive(true);
        libao[9].localScale = Vector3.zero;
        libao[9].DOScale(1, 0.3f).SetEase(Ease.OutBack);
    }
    /// <summary>
    /// Pack 10 skips the shrink tween and hands off straight to the next pack.
    /// </summary>
    public void closeLibao10()
    {
        closeLibao10a();
    }

    public void openLibao11()
    {
        getCs();
        libaoOpen = true;
        libaoPlane.SetActive(true);
        libao[10].gameObject.SetActive(true);
        libao[10].localScale = Vector3.zero;
        libao[10].DOScale(1, 0.3f).SetEase(Ease.OutBack);
        // At tutorial step 90 the guide retargets after a 0.4 s wait, a little longer than the 0.3
        // s pop-in, so the button is at full scale when it is highlighted.
        if (GameData.guideProgress == 90)
        {
            StartCoroutine(nextGuide());
        }
    }

    public void closeLibao11()
    {
        libao[10].DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeLibao);
        // Restores the buy button's parent, hides the guide camera and shows the level's continue
        // button; moving guideProgress to 100 makes this block run once.
        if (GameData.guideProgress == 90)
        {
            GuideControl.instance.setTargetParentOld(yindao_jiaoxuelibaoBuy);
            GuideControl.instance.p_guideCamera.SetActive(false);
            GameHUD.Instance.winJixu.SetActive(true);

            GameData.guideProgress = 100;
        }
        
    }

    public void openLibao12()
    {
        getCs();
        libaoOpen = true;
        libaoPlane.SetActive(true);
        libao[11].gameObject.SetActive(true);
        libao[11].localScale = Vector3.zero;
        libao[11].DOScale(1, 0.3f).SetEase(Ease.OutBack);

    }
    public void closeLibao12()
    {
        libao[11].DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeLibao);
    }
    IEnumerator nextGuide()
    {
        yield return new WaitForSeconds(0.4f);
        GuideControl.instance.setTargetParent2(yindao_jiaoxuelibaoBuy);
    }

    /// <summary>
    /// Completion callback for the shrink tweens: it hides every pack root, not only the one that
    /// closed, then the shared backdrop, and clears libaoOpen.
    /// </summary>
    void closeLibao()
    {
        for (int i = 0; i < libao.Length; i++)
        {
			libao[i].gameObject.SetActive(false);
        }
        libaoPlane.SetActive(false);
        libaoOpen = false;
    }
    
    /// <summary>
    /// Closes pack 10 with no tween and then always opens another pack: pack 7 if kaiguan_7 is on
    /// and the starter pack was not bought (xinshoulibao 0), otherwise pack 8.
    /// </summary>
    void closeLibao10a()
    {
        libao[9].gameObject.SetActive(false);
        libaoPlane.SetActive(false);
        libaoOpen = false;

        if (GameData.kaiguan_7 == 1 && GameData.xinshoulibao == 0)
        {
            openLibao7();
        }else{
            openLibao8();
            // Cleared after openLibao8, which sets it true, so closing this follow-up pack 8 never
            // leads to the item-shortage prompt.
            daojuBumai = false;
        }
    }

    /// <summary>
    /// True while pack 8 is open and no purchase has been started; closeLibao8 reads it.
    /// </summary>
    public bool daojuBumai;
    /// <summary>
    /// Cleared by openLibao1 and openLibao2. While it is false and kaiguan_3 is on, closing those
    /// packs opens shop tab 0 or 1.
    /// </summary>
    public bool buyZiyuan;
    public void buyLibao1()
    {
        SdkControl.onBilling(2);
    }
    public void buyLibao2()
    {
        SdkControl.onBilling(6);
    }
    public void buyLibao3()
    {
        SdkControl.onBilling(8);
    }
    public void buyLibao4()
    {
        SdkControl.onBilling(9);
    }
    public void buyLibao5()
    {
        SdkControl.onBilling(10);
    }
    public void buyLibao6()
    {
        SdkControl.onBilling(11);
    }
    public void buyLibao7()
    {
        SdkControl.onBilling(13);
    }
    /// <summary>
    /// Clears daojuBumai before billing, so a later closeLibao8 treats the pack as bought even if
    /// billing does not complete.
    /// </summary>
    public void buyLibao8()
    {
        daojuBumai = false;
        SdkControl.onBilling(16);
    }
    public void buyLibao9()
    {
        SdkControl.onBilling(16);
    }
    /// <summary>
    /// Pack 10 grants its reward directly, with no billing call.
    /// </summary>
    public void buyLibao10()
    {
        buyLibaoOK10();
        
    }
    
    /// <summary>
    /// Guard for pack 11: set on the first buyLibao11 and never cleared here, so only the first
    /// call on this object grants the reward.
    /// </summary>
    bool libao11;
    public void buyLibao11()
    {
        if (!libao11)
        {
            libao11 = true;
            buyLibaoOK11();
        }
        
    }
    public void buyLibao12()
    {
        SdkControl.onBilling(20);
    }

    public void buyLibaoOK1()
    {
        Shop.Instance.buyGoldOK(2);
        closeLibao1();
    }

    public void buyLibaoOK2()
    {
        Shop.Instance.buyDiamondOK(2);
        closeLibao2();
    }
    /// <summary>
    /// Unlocks hero 1 by setting its lock, new and owned flags, refreshes the lobby if present,
    /// shows the reward pop-up, then closes pack 3.
    /// </summary>
    public void buyLibaoOK3()
    {
        GameBean.heroBean[1].isLock = 1;
        GameBean.heroBean[1].isNew = 1;
        GameBean.heroBean[1].yongyou = 1;
        if (Lobby.Instance != null)
        {
            if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1)
            {
                Lobby.Instance.zhuangbeiHero();
            }
            Lobby.Instance.setHongdian(0);
            Lobby.Instance.showUpdataHero(1);
        }
        GameData.openHuode(0, 1);
        closeLibao3();
        // Saves after closeLibao3, so the saved data includes any hero equipped there.
        SaveData.save();
    }
    public void buyLibaoOK4()
    {
        GameBean.heroBean[2].isLock = 1;
        GameBean.heroBean[2].isNew = 1;
        GameBean.heroBean[2].yongyou = 1;
        if (Lobby.Instance != null)
        {
            if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1)
            {
                Lobby.Instance.zhuangbeiHero();
            }
            Lobby.Instance.setHongdian(0);
            Lobby.Instance.showUpdataHero(1);
        }
        // In the Map scene, hides buy item 3 and shows the recommended-gear object once the hero
        // is unlocked.
        if (Map.Instance != null)
        {
            Map.Instance.itemBuy[3].gameObject.SetActive(false);
            Map.Instance.tuijianZhuangbei.SetActive(true);
        }
        GameData.openHuode(0, 2);
        closeLibao4();
    }
    public void buyLibaoOK5()
    {
        GameBean.heroBean[3].isLock = 1;
        GameBean.heroBean[3].isNew = 1;
        GameBean.heroBean[3].yongyou = 1;
        if (Lobby.Instance != null)
        {
            if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1)
            {
                Lobby.Instance.zhuangbeiHero();
            }
            Lobby.Instance.setHongdian(0);
            Lobby.Instance.showUpdataHero(1);
        }
        if (Map.Instance != null)
        {
            Map.Instance.itemBuy[3].gameObject.SetActive(false);
            Map.Instance.tuijianZhuangbei.SetActive(true);
        }
        GameData.openHuode(0, 3);
        closeLibao5();
    }
    public void buyLibaoOK6()
    {
        GameBean.heroBean[4].isLock = 1;
        GameBean.heroBean[4].isNew = 1;
        GameBean.heroBean[4].yongyou = 1;
        if (Lobby.Instance != null)
        {
            if (GameData.kaiguan_moni1_17 == 1 || GameData.kaiguan_moni2_18 == 1)
            {
                Lobby.Instance.zhuangbeiHero();
            }
            Lobby.Instance.setHongdian(0);
            Lobby.Instance.showUpdataHero(1);
        }
        if (Map.Instance != null)
        {
            Map.Instance.itemBuy[3].gameObject.SetActive(false);
            Map.Instance.tuijianZhuangbei.SetActive(true);
        }
        GameData.openHuode(0, 4);
        closeLibao6();
    }
    public void buyLibaoOK7()
    {
        GameData.gold += 1000;
        GameData.diamond += 50;
        GameData.itemNum[1]++;
        GameData.itemNum[2]+=2;
        // Marks the starter pack as bought, which stops closeLibao10a from offering pack 7 again;
        // the Map scene's entry for it is hidden as well.
        GameData.xinshoulibao = 1;
        GameData.Instance.openTips(parent,"购买成功");
        if (Map.Instance != null)
        {
            Map.Instance.xinshoulibao.SetActive(false);
        }
        closeLibao7();
    }
    public void buyLibaoOK8()
    {
        GameData.itemNum[1]+=10;
        GameData.itemNum[2] += 20;
        // Lottery tickets and their reward pop-up are added only when the lottery switch is on;
        // the item counts rise either way.
        if (GameData.kaiguan_choujiang_20 == 1)
        {
            GameData.choujiangjuan+=5;
            GameData.openHuode(0, 100);
        }
        GameData.Instance.openTips(parent,"购买成功");
        if (Map.Instance != null)
        {
            Map.Instance.setItemNum();
        }
        closeLibao8();
    }
    public void buyLibaoOK9()
    {
        GameData.Instance.openTips(parent,"购买成功");
        closeLibao9();
    }
    public void buyLibaoOK10()
    {
        GameData.gold += 100;
        GameData.diamond += 3;
        
        GameData.Instance.openTips(parent, "领取成功");
        closeLibao10();
    }
    /// <summary>
    /// Grants the tutorial pack, closes it, then saves after closeLibao11, so the save follows any
    /// guide change made there.
    /// </summary>
    public void buyLibaoOK11()
    {
        GameData.gold += 500;
        GameData.diamond += 20;
        GameData.itemNum[1]++;
        GameData.itemNum[2]++;
        GameData.Instance.openTips(parent, "领取成功");
        closeLibao11();
        SaveData.save();
    }
    public void buyLibaoOK12()
    {
        GameData.diamond += 100;
        GameData.itemNum[1]++;
        GameData.itemNum[2]++;
        GameData.Instance.openTips(parent, "购买成功");
        closeLibao12();
    }
}
