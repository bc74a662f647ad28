/*
 * Singleton MonoBehaviour that issues the game's service requests and runs a file-update flow.
 * Most request methods build a JSON object of account and game identifiers and append its text to
 * a service URL. They then wait on HttpUtility.OnGetData, which passes the outcome to a
 * MyHttpCallback handler. On Android, most of them instead forward the request to the Java
 * activity's UpNet method and do not wait for a reply. For updates, getVer_FH asks for the latest
 * file version and getVerCallBack fills the shared downFile list. getFile then downloads that list
 * one entry at a time through downLoad and saves the new version once every file is written. The
 * image helpers turn downloaded or stored bytes into sprites for AdManager.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using System;

public class MyHttp : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it refers to the instance whose Awake ran last.
    /// </summary>
    public static MyHttp Instance;

    private JsonData jsonData = new JsonData();//apk版本控制 LitJson类

    /// <summary>
    /// Used both as the JSON key in the version request and as the PlayerPrefs key that stores the
    /// installed file version.
    /// </summary>
    public const string GAME_FILEOLDVER = "oldVer";// 当前文件版本
    public const string GAME_VER = "gameVer";// 游戏版本

    /// <summary>
    /// Set by getVerCallBack. Copied to GameData.oldVer and PlayerPrefs only after getFile has
    /// written every listed file.
    /// </summary>
    private string st_newVer = string.Empty;// 最新的版本号

    public void Awake()
    {
        Instance = this;
    }
    // Use this for initialization
    public void Start()
    {

    }
    /// <summary>
    /// 初始化参数
    /// </summary>
    /// <returns></returns>
    JsonData init() {
        JsonData json = new JsonData();

        json["gameUid"] = MyData.gameUid;//游戏UID
        json["channelUid"] = MyData.gameCid;//渠道UID
        json[GAME_VER] = MyData.gameVer;//版本号
        json["iccid"] = "iccid";//ICCID (SIM卡的序列号)
        json["imei"] = "0000000000000";//IMEI   (如果是SIM卡手机用IMEI 非SIM卡手机可用设备序列号)
        json["imsi"] = "1111111111111";//IMSI   (唯一区分每个sim卡，移动公司发给用户手机上的sim卡 没有sim卡的手机没有IMSI)
        json["carrier"] = "0";//运营商?10000 中国电信 10010 中国移动 10086 (国内市场) ,310280 美国AT&T, 45400 香港和记电讯, 46000 中国移动, 46001 中国联通
        json["osVersion"] = "5.0";//操作系统版本    Android 5.0
        json["model"] = SystemInfo.deviceModel.Replace(' ', '*');//设备型号
        json["mac"] = "xxxxxxxxxxxxx";//MAC地址  手机设备自身的设备唯一的识别码
        json["ip"] = "192.168.1.1";//IP地址
        json["androidid"] = "192.168.1.1";//androidid   不固定 唯一序列号
        json["brand"] = "192.168.1.1";
        json["uid"] = "桌面测试Alex";//账号name

        return json;
    }
    /// <summary>
    /// 获取账号
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetRegister()
    {
        JsonData json = new JsonData();
        setInitMyJsonData(json);

        string url = HttpDelegate.MySrvicesUrl.mRegisterUrl + PhoneData.getPhoneData();
        yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetRegisterCallBack));
    }       
    /// <summary>
    /// 获取参数格式["uid":"","gameUid":"","channel":"","gameVer":"","merchant":""]
    /// </summary>
    /// <param name="json"></param>
    public void setInitMyJsonData(JsonData json)
    {
        json.Clear();
        json["uid"] = MyData.myUid;//账号UID
        json["gameUid"] = MyData.gameUid;//游戏UID
        json["channel"] = MyData.gameCid;//渠道UID
        json[GAME_VER] = MyData.gameVer;//版本号
        json["merchant"] = MyData.merchant;//商户名

    }
    /// <summary>
    /// 当前时间
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetSeverTime()
    {
        // On Android, the call runs on the activity's UI thread and passes UpNet this GameObject's
        // name, a method name for the reply, a request type constant and an argument. The
        // coroutine then yields one frame and ends without waiting for any reply.
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("UpNet=================" + gameObject.name);
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            curActivity.Call("runOnUiThread", new AndroidJavaRunnable(delegate () {
                curActivity.Call("UpNet", gameObject.name, "GetSeverTimeOnAndroid", MyHttpCallback.TYPE_3_Time, string.Empty);
            }));
            yield return null;
        }
        else
        {
            // Other platforms send a plain request to the time URL with no JSON appended.
            string url = HttpDelegate.MySrvicesUrl.mSeverTimeUrl;
            yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetSeverTimeCallBack));
        }
    }
    /// <summary>
    /// 获取CS客服
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetCS()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            curActivity.Call("runOnUiThread", new AndroidJavaRunnable(delegate () {
                curActivity.Call("UpNet",gameObject.name, "GetCsCallBackOnAndroid",MyHttpCallback.TYPE_2_Cs, string.Empty);
            }));
            yield return null;
        }
        else
        {
            JsonData json = new JsonData();
            setInitMyJsonData(json);
            // The JSON text is appended directly after the base URL, for example mCsUrl followed
            // by {"uid":...,"gameUid":...,"channel":...,"gameVer":...,"merchant":...}.
            string url = HttpDelegate.MySrvicesUrl.mCsUrl + json.ToJson();
            yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetCsCallBack));
        }
    }
    /// <summary>
    /// 获取各项数据UcRawdata(游戏打点工具)
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetRawData()
    {
        // Has no Android branch, so it always goes over HTTP with the JSON from
        // RawData.gameDataToJsonData().
        string url = HttpDelegate.MySrvicesUrl.mSyncDataUrl + RawData.gameDataToJsonData().ToJson();
        yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetRawDataCallBack));

    }
    /// <summary>
    /// 获取CDK
    /// </summary>
    /// <param name="cdk"></param>
    /// <returns></returns>
    public IEnumerator GetCdkKey(string cdk)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            curActivity.Call("runOnUiThread", new AndroidJavaRunnable(delegate () {
                // The CD key itself is the argument handed to the Java side.
                curActivity.Call("UpNet", gameObject.name, "GetCDKeyCallBackOnAndroid",MyHttpCallback.TYPE_4_CDK, cdk);
            }));
            yield return null;
        }
        else
        {
            JsonData json = new JsonData();
            setInitMyJsonData(json);
            // The CD key is sent as "key" next to the five standard fields.
            json["key"] = cdk;//CDK
            string url = HttpDelegate.MySrvicesUrl.mCdkUrl + json.ToJson();
            yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetCDKeyCallBack));
        }
        
    }
    /// <summary>
    /// 邮件数据
    /*[{"mailUid":""	//邮箱UID
    "mailTitle":""	//邮箱标题
    "mailContent":""//	邮箱内容
    "items":""		//邮箱附件
    "expireTime":""	//过期时间
    "state":""		//邮箱状态
    "isGetted":""	//是否领取
    "sendTime":""	//发送时间
    "readTime":""	//阅读时间
    "gettedTime":""	//领取时间
    "merchant":""	//商户名
    "channel":""	//渠道号
    "mailType":""]	//邮件类型*/
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetMailList()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            curActivity.Call("runOnUiThread", new AndroidJavaRunnable(delegate () {
                // On Android, GameData.oldMailIDs is passed along, while the HTTP branch sends
                // "mails" as an empty string.
                curActivity.Call("UpNet", gameObject.name, "GetMailListCallBackOnAndroid",MyHttpCallback.TYPE_1_Mails, GameData.oldMailIDs);
            }));
            yield return null;
        }
        else
        {
            JsonData json = new JsonData();
            setInitMyJsonData(json);
            json["mails"] = string.Empty;//邮件的UId列表：
            string url = HttpDelegate.MySrvicesUrl.mMailsUrl + json.ToJson();
            yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetMailListCallBack));
        }
    }

    /// <summary>
    /// 公告实体类
    /*[{"noticeUid":""//公告UID
	"title":""//标题
	"content":""//内容
	"sendTime":""//发布时间
	"link":""//附件
	"startTime":""//开始时间
	"endTime":""//结束时间
	"merchant":""//商户名
	"channel":""//渠道
	"notiveType":""]//公告类型*/
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetNotice()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            curActivity.Call("runOnUiThread", new AndroidJavaRunnable(delegate () {
                curActivity.Call("UpNet", gameObject.name, "GetNoticeCallBackOnAndroid", MyHttpCallback.TYPE_0_Notice, string.Empty);
            }));
            yield return null;
        }
        else
        {
            JsonData json = new JsonData();
            setInitMyJsonData(json);
            string url = HttpDelegate.MySrvicesUrl.mNoticeUrl + json.ToJson();
            yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetNoticeCallBack));

        }
    }
    /// <summary>
    /// 大转盘信息接口
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetLotteryInfo()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            curActivity.Call("runOnUiThread", new AndroidJavaRunnable(delegate () {
                curActivity.Call("UpNet", gameObject.name, "GetLotteryInfoCallBackOnAndroid", MyHttpCallback.TYPE_5_LotteryInfo, string.Empty);
            }));
            yield return null;
        }
        else
        {
            JsonData json = new JsonData();
            setInitMyJsonData(json);
            string url = HttpDelegate.MySrvicesUrl.mLotteryInfoUrl + json.ToJson();
            yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetLotteryInfoCallBack));
        }
    }
    /// <summary>
    /// 转盘计算接口
    /// </summary>
    /// <returns></returns>
    public IEnumerator GetLotteryPlay()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            curActivity.Call("runOnUiThread", new AndroidJavaRunnable(delegate () {
                curActivity.Call("UpNet", gameObject.name, "GetLotteryPlayCallBackOnAndroid", MyHttpCallback.TYPE_6_LotteryPlay, string.Empty);
            }));
            yield return null;
        }
        else
        {
            JsonData json = new JsonData();
            setInitMyJsonData(json);
            string url = HttpDelegate.MySrvicesUrl.mLotteryPlayUrl + json.ToJson();
            yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetLotteryPlayCallBack));
        }
    }

    public IEnumerator GetLotteryPhone(string phone)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject curActivity = unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            curActivity.Call("runOnUiThread", new AndroidJavaRunnable(delegate () {
                // The Java side receives the whole phone string unsplit.
                curActivity.Call("UpNet", gameObject.name, "GetLotteryPhoneCallBackOnAndroid", MyHttpCallback.TYPE_7_LotteryPhone, phone);
            }));
            yield return null;
        }
        else
        {
            JsonData json = new JsonData();
            setInitMyJsonData(json);
            // The input must contain a ';', or pd[1] throws. For example, "123;5" sends phone
            // "123" and item "5", and any text after a second ';' is dropped.
            string[] pd = phone.Split(';');
            json["phone"] = pd[0];
            json["item"] = pd[1];
            string url = HttpDelegate.MySrvicesUrl.mLotteryPhoneUrl + json.ToJson();
            yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.GetLotteryPhoneCallBack));
        }
    }

    /// <summary>
    /// 获取广告图
    /// </summary>
    /// <returns></returns>
    public IEnumerator getGuangGaoWWWFrome()
    {
        // The ad data string is sent as the UTF-8 body, so this request goes out as a POST.
        byte[] post_data = System.Text.Encoding.UTF8.GetBytes(AdManager.Instance.adver);
        string url = HttpDelegate.MySrvicesUrl.mGuangGaoUrl;

        yield return StartCoroutine(HttpUtility.OnGetData(url, MyHttpCallback.getGuangGaoCallBack, post_data));
    }
    //=========================游戏更新控制===============================

    public IEnumerator getVer_FH()
    {
        // Adds the in-memory GameData.oldVer as "oldVer". The reply is handled by getVerCallBack
        // in this class rather than by MyHttpCallback.
        JsonData json = new JsonData();
        setInitMyJsonData(json);
        json[GAME_FILEOLDVER] = GameData.oldVer;
        string url = HttpDelegate.MySrvicesUrl.mVerUrl + json.ToJson();
        yield return StartCoroutine(HttpUtility.OnGetData(url, getVerCallBack));
    }
    /// <summary>
    /// Expects a response of the form
    /// {"object":{"newVer":"...","fileVOs":[{"id":..,"name":".."},...]}}. Any parse error, missing
    /// key, bad id or failed version compare is caught and logged, and then nothing is downloaded.
    /// New entries are appended to downFile, so a list left from an earlier run is added to, not
    /// replaced.
    /// </summary>
    public void getVerCallBack(int code, string result)
    {
        if (FrameworkInit.Instance.isNetLog == true)
            Debug.LogError("MyHttp:getVerCallBack==>code = " + code + " result = " + result);
        try
        {
            JsonData jd = JsonMapper.ToObject(result);

            st_newVer = jd["object"]["newVer"].ToString();//新版本控制

            JsonData fileList = jd["object"]["fileVOs"];

            // A version stored in PlayerPrefs takes precedence. GameData.oldVer is used only when
            // nothing has been saved yet.
            string localVer = PlayerPrefs.GetString(GAME_FILEOLDVER, GameData.oldVer);//本地存储的版本号

            if (getFileVerIsNew(st_newVer, localVer) && fileList.Count>0)//服务器控制版本和本地版本比较
            {
                for (int i = 0; i < fileList.Count;i++) {
                    DownFile df = new DownFile();
                    df.id = int.Parse(fileList[i]["id"].ToString());
                    df.name = fileList[i]["name"].ToString();
                    downFile.Add(df);
                }
                // Started as a separate coroutine, not awaited, so this callback returns before
                // any file is downloaded.
                StartCoroutine(getFile());
            }
            if (FrameworkInit.Instance.isNetLog == true)
                Debug.Log("st_newVer==================" + st_newVer + "      fileList.Count==" + fileList.Count);
        }
        catch (Exception e)
        {
            Debug.LogError("MyHttp:GetCsCallBack==> Err = " + e.Message);
        }
    }

    /// <summary>
    /// 根据文件表，更新文件
    /// </summary>
    /// <returns></returns>
    public IEnumerator getFile()
    {

        // Handles the head of downFile and then restarts itself for the rest. For example, with
        // [a,b]: a is saved and removed, b is saved and removed, the list is empty so st_newVer is
        // stored, and the last pass ends at once. Any failed save clears the whole list, so the
        // remaining files are skipped and the version is not recorded.
        if (downFile.Count>0)
        {
            // This local object shadows the field of the same name. The request carries only
            // {"id":n}.
            JsonData jsonData = new JsonData();
            jsonData["id"] = downFile[0].id;
            string url = HttpDelegate.MySrvicesUrl.mDownLoadUrl + jsonData.ToJson();
            Debug.Log("下载文件------------->" + url);
            WWW w = new WWW(url);
            yield return w;
            if (!downLoad(downFile[0].name, w))
            {
                downFile.Clear();
                yield break;
            }
            downFile.RemoveAt(0);
            if (downFile.Count == 0) {
                GameData.oldVer = st_newVer;
                PlayerPrefs.SetString(GAME_FILEOLDVER, GameData.oldVer);
            }
            yield return StartCoroutine(getFile());
        }
    }

    /// <summary>
    /// Static, so it is shared by every instance. getVerCallBack fills it and getFile drains it
    /// from the front.
    /// </summary>
    private static List<DownFile> downFile = new List<DownFile>();


    /// <summary>
    /// One entry from the fileVOs list: the server id used in the download request and the file
    /// name it is saved under.
    /// </summary>
    class DownFile
    {
        public int id
        {
            get;
            set;
        }

        public string name
        {
            get;
            set;
        }
    }
    /// <summary>
    /// 从路径下载字符串
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="w"></param>
    /// <returns></returns>
    public static bool downLoad(string fileName, WWW w)
    {
        bool saved = false;
        if (w.error != null)
        {
            Debug.LogError("downLoad==================WWW.error>" + w.error);
            return false;
        }
        System.IO.Stream stream = null;
        try
        {
            // 下载文件
            string filePath = FrameworkInit.downPath + "/" + fileName;
            // GetFullPath resolves segments such as "..", so a name like "../x" lands outside the
            // base and is rejected. The trailing "/" makes the prefix test stop at a directory
            // boundary, so a base ending in "down/" does not match a sibling folder named
            // "download".
            string baseDir = System.IO.Path.GetFullPath(FrameworkInit.downPath + "/");
            string fullPath = System.IO.Path.GetFullPath(filePath);
            if (!fullPath.StartsWith(baseDir, StringComparison.Ordinal))
            {
                Debug.LogError("MyHttp:downLoad=> invalid fileName===" + fileName);
                return false;
            }
            stream = new System.IO.FileStream(fullPath, System.IO.FileMode.Create);
            byte[] buffer = w.bytes;
            int length = buffer.Length;
            if (length > 0)
            {
                stream.Write(buffer, 0, length);
            }
            saved = true;
        }
        catch (System.Exception ex)
        {
            Debug.LogError("MyHttp:downLoad=> Err ====================================fileName===" + fileName + "====Exception===" + ex.Message);
        }
        finally
        {
            // The stream is closed on every path that opened it, including when Write throws.
            if (stream != null)
                stream.Close();
        }
        return saved;
    }
    /// <summary>
    /// 下载图片
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public IEnumerator LoadImageWWW(string path, byte[] post_data, string fileName)
    {
        Debug.Log("LoadImageWWW下载文件------------->" + path);
        WWW w = new WWW(path, post_data);
        yield return w;
        bool isDone = downLoad(fileName, w);
        if (isDone) {
            Texture2D texture = w.texture;
            Sprite s = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            AdManager.Instance.setImage(s);
        }
        
    }
    /// <summary>
    /// 从文件流读取图片
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public Sprite LoadImage(string path, int w, int h)
    {
        System.IO.FileStream fileStream = new System.IO.FileStream(path, System.IO.FileMode.Open, System.IO.FileAccess.Read);
        fileStream.Seek(0, System.IO.SeekOrigin.Begin);
        byte[] bytes = new byte[fileStream.Length];
        fileStream.Read(bytes, 0, (int)fileStream.Length);
        fileStream.Close();
        fileStream.Dispose();
        fileStream = null;

        Texture2D texture = new Texture2D(w, h);
        texture.LoadImage(bytes);
        return Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
    }
    /// <summary>
    /// 从URL中获取图片
    /// </summary>
    /// <param name="path"></param>
    /// <returns></returns>
    public IEnumerator LIWWW(string path)
    {
        Debug.Log("1LIWWW==>" + path);
        WWW www = new WWW(path);
        yield return www;
        if (www.error != null)
        {
            Debug.LogError("pathurl=>" + path + "==>HttpUtilityErr:" + www.error + "  Text = " + www.text);
            yield return null;
        }
        else
        {
            Texture2D texture = www.texture;
            Sprite s = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
            AdManager.Instance.setImage(s);
            Debug.Log("3LIWWW==>" + path);
            yield return null;
        }
    }
    /// <summary>
    /// apk版本比较
    /// </summary>
    /// <param name="apkVer"></param>
    /// <param name="saveVer"></param>
    /// <returns></returns>
    public static bool getVerIsNew(string apkVer, string saveVer)
    {
        Debug.Log(apkVer + "    " + saveVer);
        bool nextVerIsNew = false;
        string[] ver1 = apkVer.Split('.');//当前
        string[] ver2 = saveVer.Split('.');//需求
        int[] m_pVers = new int[ver1.Length];
        int[] m_gVers = new int[ver1.Length];
        for (int i = 0; i < m_pVers.Length; i++)
        {
            m_pVers[i] = int.Parse(ver1[i]);
            m_gVers[i] = int.Parse(ver2[i]);
            Debug.Log("m_pVers[i]=" + m_pVers[i] + "  m_gVers[i]=" + m_gVers[i]);
            if (m_pVers[i] > m_gVers[i])
            {
                nextVerIsNew = true;
                break;
            }
            if (m_pVers[i] < m_gVers[i])
            {
                break;
            }
        }

        return nextVerIsNew;
    }
    /// <summary>
    /// 文件版本更新控制 .0 .1  老的123  .0 0.3 0.5.2
    /// </summary>
    /// <param name="newVer"></param>
    /// <param name="oldVer"></param>
    /// <returns></returns>
    public static bool getFileVerIsNew(string newVer, string oldVer)
    {
        Debug.Log("版本控制  newVer=" + newVer + "    oldVer==" + oldVer);
        bool nextVerIsNew = false;
        string[] ver1 = newVer.Split('.');//当前
        string[] ver2 = oldVer.Split('.');//需求
        int[] m_pVers = new int[ver1.Length];
        int[] m_gVers = new int[ver1.Length];
        for (int i = 0; i < m_pVers.Length; i++)
        {
            m_pVers[i] = int.Parse(ver1[i]);
            m_gVers[i] = int.Parse(ver2[i]);
            if (m_pVers[i] > m_gVers[i])
            {
                nextVerIsNew = true;
                break;
            }
            if (m_pVers[i] < m_gVers[i])
            {
                break;
            }
        }
        return nextVerIsNew;
    }

    public static void setDelData(bool isDel) {
        if (isDel)
        {
        }
    }
}
