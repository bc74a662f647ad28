/*
 * MonoBehaviour that connects Unity to the Android host activity for user identity and payments.
 * At Start it gets a "~"-separated identity string, either from the activity's getUID call on
 * Android outside test mode or built locally, and setUid splits it into MyData fields and starts a
 * batch of MyHttp coroutines. onBilling checks a purchase-count switch, then either grants at once
 * (off Android or with the SDK disabled) or logs a TalkingData charge request and sends the index
 * to a PublicSDKAndroid billing path picked by GameData switches. Replies reach successCallBack
 * through OnBillingPublic, which grants the reward and counts the purchase.
 */
using UnityEngine;
using System.Collections;
using System;

public class SdkControl : MonoBehaviour
{
	/// <summary>
	/// When false, onBilling grants every purchase directly through successCallBack and makes no
	/// billing call.
	/// </summary>
	public static bool enableSDK = true;
	/// <summary>
	/// When true, Android also builds the identity string locally instead of asking the activity.
	/// </summary>
	public static bool gameTest = false;
	public static bool useSdkExit = true;
	/*--------------计费开始----------------*/
	/// <summary>
	/// 计费点名称
	/// </summary>
	private static string[] payName = new string[] {
		"5元金币" , "10元金币" , "20元金币","29元金币",
		"5元钻石" , "10元钻石" , "20元钻石","29元钻石",
		"10元猪2","15元猪3","20元猪4 VIP","29元猪5","20元全部领取",
		"0.1元新手礼包" , "10元道具礼包",
        "8元一键满级","超级道具礼包" , "超级一键满级" ,"联通包月1", "联通包月2","沃币礼包",
	};
	/// <summary>
	/// 计费点价格
	/// </summary>
	private static double[] payPrice = new double[] {
		5, 10, 20,29,
		5 , 10 , 20 ,29,
		10 , 15 , 20 , 29 , 20 ,
		0.1, 10 ,
        8 , 20 ,15 , 25 , 25 , 1 ,
	};
	/// <summary>
	/// The same index reads payName and payPrice and selects the reward case in successCallBack, so
	/// the three must stay aligned: 21 entries each, indices 0 to 20.
	/// </summary>
	private static int sendIndex = -1;
	/// <summary>
	/// Set only on the Android billing path; successCallBack reports OnChargeSuccess only when it
	/// is non-empty.
	/// </summary>
	private static string orderID;
	/*--------------计费结束----------------*/

    public static SdkControl _Instance;

	// Use this for initialization
	public void Start ()
    {
        // onBilling reaches successCallBack through this static, so Start must have run before any
        // purchase begins.
        _Instance = this;
        getUserInfo();

        Debug.Log("SdkControl--->Start name=="+ gameObject.name);

    }


	private void getUserInfo()
	{
		if (Application.platform != RuntimePlatform.Android)
		{
           PhoneData.initCeShi();
        }
		// On Android outside test mode, setUid is reached later through the activity; otherwise it
		// runs at once with the MyData fields and PhoneData joined by '~'.
		if (Application.platform == RuntimePlatform.Android && !gameTest)
		{
			getUid();
		}
		else
		{
			setUid(MyData.myUid + "~" + MyData.gameVer + "~" + MyData.gameCid + "~" + MyData.gameUid + "~" + MyData.merchant + "~" + PhoneData.getPhoneData());
		}
	}

    IEnumerator initAllSDK()
	{
        // Waits one second, then runs the activity's InitSDK on its UI thread.
        yield return new WaitForSeconds(1f);
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");

        curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            curActivity.Call("InitSDK");
        }));
    }
    public void sdkExit()
    {
        PublicSDKAndroid.Instance.ExitWithUI();
    }
    public void setUid(string uid)
    {
        // Needs at least five parts or the indexing throws; any further parts, such as the
        // PhoneData part added locally, are not read here. For example, "u1~1.0~c~g~m" gives myUid
        // "u1", gameVer "1.0", gameCid "c", gameUid "g", merchant "m".
        string[] ss = uid.Split(new char[] { '~' });
        MyData.myUid = ss[0].Trim();
        MyData.gameVer = ss[1].Trim();//版本号
        MyData.gameCid = ss[2].Trim();//渠道
        MyData.gameUid = ss[3].Trim();//游戏id
        MyData.merchant = ss[4].Trim();//渠道子编号

        if (Application.platform != RuntimePlatform.Android)
        {
            StartCoroutine(MyHttp.Instance.GetRegister());
        }
        //服务器时间()
        StartCoroutine(MyHttp.Instance.GetSeverTime());
        StartCoroutine(MyHttp.Instance.GetCS());
        StartCoroutine(MyHttp.Instance.GetMailList());
        StartCoroutine(MyHttp.Instance.GetNotice());
        StartCoroutine(MyHttp.Instance.GetLotteryInfo());
        StartCoroutine(MyHttp.Instance.GetRawData());//存档同步
        StartCoroutine(MyHttp.Instance.getVer_FH());//数据文件更新

        // TalkingData is started with the channel id and the account is set to the user id, on
        // Android only.
        if (Application.platform == RuntimePlatform.Android)
        {
            TalkingDataGA.OnStart("YOUR_TALKINGDATA_APP_ID", MyData.gameCid);
            TDGAAccount account = TDGAAccount.SetAccount(MyData.myUid);
        }
        Debug.Log("正常获取到 setUid===" + uid);
        if (Application.platform == RuntimePlatform.Android)
        {
            StartCoroutine(initAllSDK());
        }
        // The ad information request starts on every platform, after the Android SDK init
        // coroutine.
        StartCoroutine(MyHttp.Instance.getGuangGaoWWWFrome());
    }

    public void getUid()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() => 
        {
            // Passes this GameObject's name and the method name setUid as arguments.
            curActivity.Call("getUID", gameObject.name, "setUid");
        }));
    }

    /*--------------计费开始----------------*/
    public static void onBilling(int index)
	{

        Debug.Log(GameData.kaiguan_3cijifei+ "                " + GameData.jifeicishu);
        // With switch kaiguan_3cijifei at 1 and three or more counted purchases, shows a tip on
        // whichever shop or gift panel is open, or a plain tip, and returns without billing;
        // successCallBack raises jifeicishu.
        if (GameData.kaiguan_3cijifei==1 && GameData.jifeicishu>=3) {
            if (Shop.Instance.goldPlane.activeSelf || Shop.Instance.diamondPlane.activeSelf)
            {
                GameData.Instance.openTips(Shop.Instance.parent, "消费太多啦，明天再来购买吧");
            }
            else if (Libao.Instance.libaoPlane.activeSelf)
            {
                GameData.Instance.openTips(Libao.Instance.parent, "消费太多啦，明天再来购买吧");
            }
            else {
                GameData.Instance.openTips("消费太多啦，明天再来购买吧");
            }
            return;
        }

        sendIndex = index;

        Debug.Log("计费点ID=" + index);
        // Off Android, or with enableSDK false, the reward is granted at once, with no TalkingData
        // record and no orderID.
        if (Application.platform != RuntimePlatform.Android)
        {
            SdkControl._Instance.successCallBack(sendIndex);
            return;
        }

        if (!SdkControl.enableSDK)
        {
            SdkControl._Instance.successCallBack(sendIndex);
            return;
        }

        orderID= TalkingDataGA.GetDeviceId() + DateTime.Now.Ticks;
        // An index outside 0 to 20 throws here, before any billing call.
        TDGAVirtualCurrency.OnChargeRequest(orderID, payName[index], payPrice[index], "CH", 100, "PT");

        // The first switch equal to 1 wins, in the order other, YD, DX, LT, yifu; with none set,
        // the YD path is used. Each path is given "OnBillingPublic" as the callback name.
        if (GameData.kaiguan_SDK_other_13 == 1)
        {
            PublicSDKAndroid.Instance.doBilling(index, "OnBillingPublic");
        }else if (GameData.kaiguan_SDK_YD_14 == 1) {
            PublicSDKAndroid.Instance.doBilling_YD(index, "OnBillingPublic");
        }
        else if (GameData.kaiguan_SDK_DX_15 == 1)
        {
            PublicSDKAndroid.Instance.doBilling_DX(index, "OnBillingPublic");
        }
        else if (GameData.kaiguan_SDK_LT_16 == 1)
        {
            PublicSDKAndroid.Instance.doBilling_LT(index, "OnBillingPublic");
        }
        else if (GameData.kaiguan_yifu_19 == 1)
        {
            PublicSDKAndroid.Instance.doBilling_YF(index, "OnBillingPublic");
        }else{
            PublicSDKAndroid.Instance.doBilling_YD(index, "OnBillingPublic");
        }
    }

    void OnBillingPublic(string result)
    {
        Debug.Log("OnBillingPublic=" + result);
        // The result must be a numeric index; other text makes int.Parse throw before any reward
        // is granted.
        successCallBack(int.Parse(result));
    }

    /// <summary>
    /// 计费成功回调方法
    /// </summary>
    public void successCallBack(int results)
	{
        Debug.Log("  results=" + results);
        if (Application.platform == RuntimePlatform.Android)
        {
            if (!string.IsNullOrEmpty(orderID))
            {
                TDGAVirtualCurrency.OnChargeSuccess(orderID);
            }
        }

        // Maps the index to its reward, matching payName positions; for example 5 gives
        // buyDiamondOK(1). An index with no case grants nothing but is still counted below.
        switch (results)
        {
            case 0:
                Shop.Instance.buyGoldOK(0);
                break;
            case 1:
                Shop.Instance.buyGoldOK(1);
                break;
            case 2:
                Shop.Instance.buyGoldOK(2);
                break;
            case 3:
                Shop.Instance.buyGoldOK(3);
                break;
            case 4:
                Shop.Instance.buyDiamondOK(0);
                break;
            case 5:
                Shop.Instance.buyDiamondOK(1);
                break;
            case 6:
                Shop.Instance.buyDiamondOK(2);
                break;
            case 7:
                Shop.Instance.buyDiamondOK(3);
                break;
            case 8:
                Libao.Instance.buyLibaoOK3();
                break;
            case 9:
                Libao.Instance.buyLibaoOK4();
                break;
            case 10:
                Libao.Instance.buyLibaoOK5();
                break;
            case 11:
                Libao.Instance.buyLibaoOK6();
                break;
            case 12:
                GameHUD.Instance.buyAllOk();
                break;
            case 13:
                Libao.Instance.buyLibaoOK7();
                break;
            case 14:
                Libao.Instance.buyLibaoOK8();
                break;
            case 15:
                Lobby.Instance.yijianmanjiOK();
                break;
            case 16:
                Libao.Instance.buyLibaoOK8();
                break;
            case 17:
                Lobby.Instance.yijianmanjiOK();
                break;
            case 18:
                Libao.Instance.buyLibaoOK9();
                break;
            case 19:
                Libao.Instance.buyLibaoOK9();
                break;
            case 20:
                Libao.Instance.buyLibaoOK12();
                break;
        }

        // Each call is counted and saved, which feeds the purchase-count check in onBilling.
        GameData.jifeicishu++;
        SaveData.save();
        Debug.Log("支付成功======");
	}

	/// <summary>
	/// 计费失败回调方法
	/// </summary>
	public void failCallBack(string results)
    {
        Debug.Log("支付失败======");
        if (GameHUD.Instance != null)
        {
            // Only result code 3 with win above 0 or lose set closes the gold panel and adds
            // goldNum to gold; for example goldNum 200 adds 200 and shows "金币+200".
            if (int.Parse(results) == 3)
            {
                if (GameHUD.Instance.win>0 || GameHUD.Instance.lose)
                {
                    GameHUD.Instance.closeGold();
                    GameData.gold += GameHUD.Instance.goldNum;
                    GameData.Instance.openTips("金币+" + GameHUD.Instance.goldNum);
                }
            }

        }
    }
    /// <summary>
	/// 计费取消回调方法
	/// </summary>
	public void cancelCallBack(string results)
    {
        Debug.Log("支付失败======");
        if (GameHUD.Instance != null)
        {
            // Same handling as failCallBack: code 3 with win above 0 or lose set adds goldNum to
            // gold and shows it.
            if (int.Parse(results) == 3)
            {
                if (GameHUD.Instance.win>0 || GameHUD.Instance.lose)
                {
                    GameHUD.Instance.closeGold();
                    GameData.gold += GameHUD.Instance.goldNum;
                    GameData.Instance.openTips("金币+" + GameHUD.Instance.goldNum);
                }
            }
        }
    }

    [HideInInspector]
    public bool isShowMoreGame;
    public void sendMoreGame()
    {
        // Only sets the flag; linkMoreGame is the method that calls the activity's moreGame.
        isShowMoreGame = true;
    }
    public void linkMoreGame()
    {
        AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
        curActivity.Call("runOnUiThread", new AndroidJavaRunnable(() =>
        {
            curActivity.Call("moreGame");
        }));
    }
}
