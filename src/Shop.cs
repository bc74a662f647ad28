/*
 * Runs a gold and diamond shop UI. Start fills amount and price labels from the GameData tables,
 * and openShop styles the buy buttons by a GameData switch before showing one panel; closeShop
 * shrinks that panel with a DOTween animation and then hides both panels. Buy buttons hand off to
 * SdkControl.onBilling, while buyGoldOK and buyDiamondOK credit the currency, show a tip, play a
 * sound, close an open Libao panel and save. openHuode pops up a reward panel, and closing it may
 * move the guide to the lobby equipment step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class Shop : MonoBehaviour
{
    public Transform parent;
    public GameObject goldPlane;
    public Transform goldObj;
    public GameObject diamondPlane;
    public Transform diamondObj;
    public GameObject huodePlane;
    public Transform huodeObj;
    public Sprite[] buttonType;

    public Image[] goldBuy;
    public Image[] diamondBuy;

    public Text[] goldNum;
    public Text[] goldPrice;
    public Text[] diamondNum;
    public Text[] diamondPrice;

    public Sprite[] icon;
    public Image huodeIcon;

    public GameObject guanggao;

    private static Shop _instance;

    /// <summary>
    /// Awake stores the scene component in _instance, so the getter normally returns that
    /// component.
    /// </summary>
    public static Shop Instance
    {
        get
        {
            if(_instance == null)
            {
                _instance = new Shop();
            }
            return _instance;
        }
    }

    public void Awake()
    {
        _instance = this;
    }  
    // Use this for initialization
    void Start ()
    {
        // The loop is bounded by goldData.Count but also indexes diamondData and all four label
        // arrays, so each of these needs at least that many entries.
        for (int i = 0; i < GameData.goldData.Count; i++)
        {
            goldNum[i].text = "x" + GameData.goldData[i].num;
            goldPrice[i].text = GameData.goldData[i].price + "元";
            diamondNum[i].text = "x" + GameData.diamondData[i].num;
            diamondPrice[i].text = GameData.diamondData[i].price + "元";
        }        
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    /// <summary>
    /// When kaiguan_1 is 1, the buttons use buttonType 0 and 1 with white prices; any other value
    /// uses buttonType 2 and 3 with half-transparent grey prices. openShop calls this on every
    /// open, so the buttons follow the current switch value.
    /// </summary>
    void getCs()
    {
        if (GameData.kaiguan_1 == 1)
        {
            for (int i = 0; i < GameData.goldData.Count; i++)
            {
                goldBuy[i].sprite = buttonType[0];
                diamondBuy[i].sprite = buttonType[1];

                goldPrice[i].color = Color.white;
                diamondPrice[i].color = Color.white;
            }
        }
        else
        {
            for (int i = 0; i < GameData.goldData.Count; i++)
            {
                goldBuy[i].sprite = buttonType[2];
                diamondBuy[i].sprite = buttonType[3];
                goldPrice[i].color = new Color(0.5f, 0.5f, 0.5f,0.5f);
                diamondPrice[i].color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
            }
        }
    }

    public void openGuanggao(Sprite img)
    {
        guanggao.SetActive(true);
        // The sprite goes on the Image of the first child of guanggao's first child.
        guanggao.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = img;
    }

    public void closeGuanggao()
    {
        guanggao.SetActive(false);
    }

    public void openShop(int id)
    {
        getCs();
        if(id == 0)
        {
            goldPlane.SetActive(true);
            // The scale is reset to 1 because closeShop leaves it tweened down to 0.
            goldObj.localScale = Vector3.one;
        }
        else
        {
            diamondPlane.SetActive(true);
            diamondObj.localScale = Vector3.one;
        }
    }

    public void closeShop(int id)
    {
        if (id == 0)
        {
            // Both branches finish in closeShop1, which hides both panels whatever id was passed.
            goldObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeShop1);
        }
        else
        {
            diamondObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeShop1);
        }
    }
    void closeShop1()
    {
        goldPlane.SetActive(false);
        diamondPlane.SetActive(false);
    }

    public void openHuode(int type, int id)
    {
        huodePlane.SetActive(true);
        huodeObj.localScale = Vector3.zero;
        huodeObj.DOScale(1, 0.5f).SetEase(Ease.OutBounce);

        if (id < 100)
        {
            // There are five icons per type, so type 1 with id 2 gives icon[7]; ids 100 and 101
            // map to icons 15 and 16, and ids above 101 keep the previous sprite.
            huodeIcon.sprite = icon[type*5+id];
        }
        else if(id == 100)
        {
            huodeIcon.sprite = icon[15];
        }
        else if (id == 101)
        {
            huodeIcon.sprite = icon[16];
        }

        huodeIcon.SetNativeSize();
    }

    public void closeHuode()
    {
        // The panel only closes once the opening bounce has reached full scale, so a tap during
        // the tween is ignored.
        if (huodeObj.localScale.x >= 1)
        {
            huodeObj.DOScale(0, 0.3f).SetEase(Ease.InBack).OnComplete(closeHuode1);
        }
        
    }
    void closeHuode1()
    {
        huodePlane.SetActive(false);

        // The guide continues either at progress 101 in UI stage 0, or in UI stage 1 at progress
        // 106 once the first level has more than one star.
        if ((GameData.guideProgress == 101 && GameData.guideProgressUI == 0) || (GameData.guideProgressUI == 1 && GameData.guideProgress == 106 && GameBean.levelBean[0].star > 1))
        {
            StartCoroutine(showZhuangbei());
        }
    }
    IEnumerator showZhuangbei()
    {
        yield return new WaitForSeconds(0.2f);
        if(GameData.guideProgressUI == 0)
        {
            // Progress only advances to 102 in UI stage 0, but the guide target is set in both
            // cases.
            GameData.guideProgress = 102;
        }       
        GuideControl.instance.setTargetParent2(Lobby.Instance.yindao_fuwuqiZhuangbei);
    }

    public void buyGold(int id)
    {
        SdkControl.onBilling(id);
    }
    public void buyDiamond(int id)
    {
        // Diamond products are billed with ids offset by 4, so diamond item 0 is billed as 4.
        SdkControl.onBilling(id + 4);
    }

    /// <summary>
    /// This is the billing callback, where id indexes goldData. Item 2 sets buyZiyuan, and item 3
    /// bought while a GameHUD exists after a win or loss also adds the HUD's goldNum and closes its
    /// gold display.
    /// </summary>
    public void buyGoldOK(int id)
    {
        GameData.gold += GameData.goldData[id].num;
        GameData.Instance.openTips(parent,"金币+" + GameData.goldData[id].num);
        Music.Instance().playSound(3);
        if(id == 2)
        {
            Libao.Instance.buyZiyuan = true;
        }
        if (GameHUD.Instance != null && id == 3)
        {
            if(GameHUD.Instance.win >0 || GameHUD.Instance.lose)
            {
                GameHUD.Instance.closeGold();
                GameData.gold += GameHUD.Instance.goldNum;
                GameData.Instance.openTips(parent, "金币+" + GameHUD.Instance.goldNum);
            }
        }
        if (Libao.libaoOpen)
        {
            Libao.Instance.closeLibao1();
        }
        // The save runs after every currency change above, so the credited amounts are stored.
        SaveData.save();
    }

    public void buyDiamondOK(int id)
    {
        GameData.diamond += GameData.diamondData[id].num;
        GameData.Instance.openTips(parent, "钻石+" + GameData.diamondData[id].num);
        Music.Instance().playSound(3);
        if (id == 2)
        {
            Libao.Instance.buyZiyuan = true;
        }
        if (Libao.libaoOpen)
        {
            Libao.Instance.closeLibao2();
        }
        SaveData.save();
    }
}
