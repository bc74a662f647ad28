/*
 * Turns server replies into game state and on-screen tips. Each ...OnAndroid instance method takes
 * the raw reply and maps the literal texts "error" and "500" to code -2. Otherwise it reads the
 * JSON "code" field and hands the code and the whole reply to the matching static ...CallBack
 * method. Those handlers treat code 0 as success, parse the reply again, and write static state in
 * GameData, SaveData and RawData or call the Map, Libao, StartHUD and AdManager singletons.
 * setOffOn and setCdkData serve the GetCsCallBack and GetCDKeyCallBack replies.
 */
using UnityEngine;
using System.Collections;
using System;
using LitJson;
public class MyHttpCallback : MonoBehaviour {
	public static int TYPE_0_Notice=0,//公告
	TYPE_1_Mails=1,//邮件
	TYPE_2_Cs=2,//cs
	TYPE_3_Time=3,
	TYPE_4_CDK=4,
	TYPE_5_LotteryInfo=5,
	TYPE_6_LotteryPlay=6,
	TYPE_7_LotteryPhone=7;
	/// <summary>
	/// Unlike the other wrappers, this one does no error-text or JSON check and always passes code
	/// 0. The handler therefore reads the reply directly as a number, and it catches and logs a
	/// non-numeric reply.
	/// </summary>
	public void GetSeverTimeOnAndroid( string result ){
		GetSeverTimeCallBack(0, result);
		Debug.LogError("MyHttp: GetSeverTimeOnAndroid result = " + result );
	}
	public void GetCsCallBackOnAndroid( string result )
	{
		Debug.LogError("MyHttp: GetCsCallBackOnAndroid result = " + result );
		// The literal replies "error" and "500" mark a failed request. They become code -2 with an
		// empty result, which is not the success code 0.
		if (result.Equals ("error") || result.Equals ("500")) {
			GetCsCallBack(-2, string.Empty);
			return;
		}
		JsonData data = JsonMapper.ToObject (result);
		// These wrappers have no try/catch. A reply that is not JSON, or that lacks a numeric
		// "code", throws out of the method before any handler runs.
		int code = int.Parse (data ["code"].ToString());
		// A reply without an "object" key is passed on as -2 with an empty result, whatever its
		// code, so a handler that sees 0 can read "object".
		if (((IDictionary)data).Contains ("object")) {
			GetCsCallBack (code, result);
		} else {
			GetCsCallBack (-2, string.Empty);
		}
	}
	
	
	public void GetCDKeyCallBackOnAndroid(string result){
		Debug.LogError("MyHttp: GetCDKeyCallBackOnAndroid result = " + result );
		if (result.Equals ("error") || result.Equals ("500")) {
			GetCDKeyCallBack(-2, string.Empty);
			return;
		}
		JsonData data = JsonMapper.ToObject (result);
		int code = int.Parse (data ["code"].ToString());
		if (((IDictionary)data).Contains ("object")) {
			GetCDKeyCallBack (code, result);
		} else {
			GetCDKeyCallBack (-2, string.Empty);
		}
	}
	public void GetMailListCallBackOnAndroid( string result ){
		Debug.LogError("MyHttp: GetMailListCallBackOnAndroid result = " + result );
		if (result.Equals ("error") || result.Equals ("500")) {
			GetMailListCallBack(-2, string.Empty);
			return;		
		}
		JsonData data = JsonMapper.ToObject (result);
		int code = int.Parse (data ["code"].ToString());
		if (((IDictionary)data).Contains ("object")) {
			GetMailListCallBack (code, result);
		} else {
			GetMailListCallBack (-2, string.Empty);
		}
	} 
	public void GetNoticeCallBackOnAndroid( string result ){
		Debug.LogError("MyHttp: GetNoticeCallBackOnAndroid result = " + result );
		if (result.Equals ("error") || result.Equals ("500")) {
			GetNoticeCallBack(-2, string.Empty);
			return;
		}
		JsonData data = JsonMapper.ToObject (result);
		int code = int.Parse (data ["code"].ToString());
		if (((IDictionary)data).Contains ("object")) {
			GetNoticeCallBack (code, result);
		} else {
			GetNoticeCallBack (-2, string.Empty);
		}
	}
	/// <summary>
	/// 获取电话里配置
	/// </summary>
	/// <param name="result">Result.</param>
	public void GetLotteryInfoCallBackOnAndroid(string result){
		Debug.LogError("MyHttp: GetLotteryInfoCallBackOnAndroid result = " + result );
		if (result.Equals ("error") || result.Equals ("500")) {
			GetLotteryInfoCallBack(-2, string.Empty);
			return;
		}
		JsonData data = JsonMapper.ToObject (result);
		int code = int.Parse (data ["code"].ToString());
		GetLotteryInfoCallBack (code, result);
	}
	public void GetLotteryPlayCallBackOnAndroid(string result){
		Debug.LogError("MyHttp: GetLotteryPlayCallBackOnAndroid result = " + result );
		if (result.Equals ("error") || result.Equals ("500")) {
			GetLotteryPlayCallBack(-2, string.Empty);
			return;
		}
		JsonData data = JsonMapper.ToObject (result);
		int code = int.Parse (data ["code"].ToString());
		GetLotteryPlayCallBack (code, result);
	}
	public void GetLotteryPhoneCallBackOnAndroid(string result){
		Debug.LogError("MyHttp: GetLotteryPhoneCallBackOnAndroid result = " + result );
		if (result.Equals ("error") || result.Equals ("500")) {
			GetLotteryPhoneCallBack(-2, string.Empty);
			return;
		}
		JsonData data = JsonMapper.ToObject (result);
		int code = int.Parse (data ["code"].ToString());
		GetLotteryPhoneCallBack (code, result);
	}
	/// <summary>
	/// 获取服务器时间，解决手机修改时间导致的BUG
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="result">Result.</param>
	public static void GetSeverTimeCallBack( int code ,string result)
	{
		if (FrameworkInit.Instance.isNetLog) {
			Debug.LogError("MyHttp: GetSeverTimeCallBack code = " + code + " result = " + result);
		}
		try
		{
			if (code == 0) {
				// The result is Unix time in milliseconds, and integer division drops the
				// sub-second part. The 1970-01-01 base has unspecified kind, so ToLocalTime treats
				// it as UTC and shifts it to device time; for example, "86400000" on a UTC+8
				// device gives 1970-01-02 08:00.
				DateTime dt = new DateTime (1970, 1, 1).ToLocalTime ().AddSeconds (long.Parse (result) / 1000);
				// Only the date survives, so the reset below fires when the server date changes,
				// not on every call within the same day.
				string newServerTime = dt.ToString ("MM/dd/yyyy");
				Debug.Log("newServerTime=="+newServerTime);
				// A new date resets the daily counters and sets isNewDay, while an equal date
				// changes nothing. The loop writes indexes 0 to 4, so zaixianLingqu needs at least
				// five entries.
				if (!GameData.severTime.Equals (newServerTime)) {
					GameData.severTime=newServerTime;
					GameData.isNewDay=true;
					SaveData.miao=0;
					GameData.jinriqiandao=0;
					GameData.jifeicishu=0;
					for (int i = 0; i < 5; i++) {
						GameData.zaixianLingqu[i]=0;
					}
				}
			}else{
				if (FrameworkInit.Instance.isNetLog) {
					Debug.LogError("MyHttp: GetSeverTimeCallBackgetcs失败");
				}
			}
		}catch(System.Exception e)
		{
			Debug.LogError("MyHttp:GetSeverTimeCallBack Err = " + e.Message );
		}	
	}
	public static void GetRegisterCallBack( int code ,string result){
		if (FrameworkInit.Instance.isNetLog) {
		Debug.LogError("MyHttp: GetRegisterCallBack code = " + code + " result = " + result );
		}
		try
		{

			
		}catch(System.Exception e)
		{
			Debug.LogError("MyHttp:GetRegisterCallBack Err = " + e.Message );
		}	
	}
	
	public static void GetCsCallBack( int code ,string result)
	{
		if (FrameworkInit.Instance.isNetLog) {
			Debug.LogError("MyHttp: GetCsCallBack code = " + code + " result = " + result);
		}
		try
		{
			if (code == 0) {
				JsonData data = JsonMapper.ToObject (result);
				if (((IDictionary)data).Contains ("object")) {
					string cs=data ["object"].ToString ();
					if (FrameworkInit.Instance.isNetLog) {
						
						Debug.Log("st_Cs==================>"+cs);
					}
					setOffOn (cs);
				}else{
					Debug.LogError("MyHttp: GetCsCallBack 无开关");
				}
			}else{
				if (FrameworkInit.Instance.isNetLog) {
					Debug.LogError("MyHttp: GetCsCallBackgetcs失败");
				}
			}
		}catch(System.Exception e)
		{
			Debug.LogError("MyHttp:GetCsCallBack Err = " + e.Message );
		}	
	}
	
	
	
	public static void GetRawDataCallBack( int code ,string result){
		if (FrameworkInit.Instance.isNetLog) {
			Debug.LogError("MyHttp: GetRawDataCallBack code = " + code + " result = " + result );
		}
		try
		{
			if(code==0)
			{
				JsonData data=  JsonMapper.ToObject(result);
				// data["object"] must be a JSON object, or the cast throws into the catch. With a
				// "user" entry, the server save replaces the local one through
				// RawData.jsonDataToGameData; without it, the local save stays.
				if (((IDictionary)data["object"]).Contains ("user")) {
					RawData.jsonDataToGameData(data["object"]["user"]);
					if (FrameworkInit.Instance.isNetLog) {
						Debug.Log("user有则服务器存档为最新");
					}
				}else{
					if (FrameworkInit.Instance.isNetLog) {
						Debug.Log("user没有则本地存档为最新");
					}
				}
				
			}else{
				if (FrameworkInit.Instance.isNetLog) {
					Debug.LogError("MyHttp: GetRawDataCallBackRawDataCall失败");
				}
			}
		}catch(System.Exception e)
		{
			Debug.LogError("MyHttp:GetRawDataCallBack Err = " + e.Message );
		}	
	}
	public static void GetCDKeyCallBack( int code ,string result){
		if (FrameworkInit.Instance.isNetLog) {
			Debug.LogError("MyHttp: GetCDKeyCallBack code = " + code + " result = " + result );
		}
		try{
			if(code==0)
			{
				JsonData data=  JsonMapper.ToObject(result);
				if (((IDictionary)data).Contains ("object")) {
					// setCdkData adds the rewards to GameData and saves before returning their
					// summary text. That text is shown in the success tip before
					// StartHUD.closeDuihuan runs.
					string reward=setCdkData(data["object"].ToString());
					GameData.Instance.openTips(reward+"兑换成功！");
					StartHUD.Instance.closeDuihuan();
				}else{
					GameData.Instance.openTips("兑换码无效！");
				}
				
			}else{
				GameData.Instance.openTips("兑换码无效！");
				if (FrameworkInit.Instance.isNetLog) {
					Debug.LogError("GetCDKeyCallBack失败");
				}
			}
		}catch(System.Exception e){
			GameData.Instance.openTips("兑换码无效！");
			Debug.LogError("GetCDKeyCallBack Err = " + e.Message );
		}	
	}
	public static void GetMailListCallBack( int code ,string result){
		if (FrameworkInit.Instance.isNetLog) {
			Debug.LogError("MyHttp: GetMailListCallBack code = " + code + " result = " + result );
		}
		try{
			if(code==0)
			{
				JsonData data=  JsonMapper.ToObject(result);
				// The old list is cleared first, so a success replaces the list rather than
				// merging into it. A throw part-way leaves only the mails parsed so far.
				GameData.mails.Clear();
				if(data["object"].Count>0)
				{
					for(int i=0;i<data["object"].Count;i++)
					{
						// Every item needs accessory, context, id, fromName, title, type and
						// createDate. A missing key, or a non-numeric id, type or createDate,
						// throws and ends the loop. lingqu stays false.
						MailData md=new MailData();
						md.accessory=data["object"][i]["accessory"].ToString();
						md.context=data["object"][i]["context"].ToString();
						md.id=int.Parse( data["object"][i]["id"].ToString());
						md.fromName=data["object"][i]["fromName"].ToString();
						md.title=data["object"][i]["title"].ToString();
						md.type=int.Parse( data["object"][i]["type"].ToString());
						md.createDate=long.Parse(data["object"][i]["createDate"].ToString());
						
						Debug.Log("FH mail=md.accessory="+md.accessory+" md.context="+md.context+" md.id="+md.id+" md.fromName="+md.fromName+" md.title="+md.title+"  md.type="+md.type+" md.createDate="+md.createDate);
						GameData.mails.Add(md);
					}
					if (FrameworkInit.Instance.isNetLog) {
						Debug.Log("邮件获取成功 length="+data["object"].Count);
					}
				}else{
					if (FrameworkInit.Instance.isNetLog) {
						Debug.Log("当前无邮件");
					}
				}				
			}else{
				
				if (FrameworkInit.Instance.isNetLog) {
					Debug.LogError("GetMailListCallBack失败");
				}
			}
		}catch(System.Exception e){
			Debug.LogError("GetMailListCallBack Err = " + e.Message );
		}	
	}
	public static void GetNoticeCallBack( int code ,string result){
		if (FrameworkInit.Instance.isNetLog) {
			Debug.LogError("MyHttp: GetNoticeCallBack code = " + code + " result = " + result );
		}
		try{
			if(code==0)
			{
				JsonData data= JsonMapper.ToObject(result);
				if (((IDictionary)data).Contains ("object")) {
					// Clearing happens only inside this check, so a success reply without "object"
					// keeps the previous notices.
					GameData.notice.Clear ();
					for(int i=0;i<data["object"].Count;i++)
					{
						string st=data["object"][i].ToString();
						// '~' marks line breaks in notice text; for example, "a~b" becomes two
						// lines.
						st=st.Replace('~', '\n');
						GameData.notice.Add(st);
					}
				}

				if (data.Count > 0) {
					if (FrameworkInit.Instance.isNetLog) {
						Debug.Log ("公告获取成功 length=" + data.Count);
					}
				} else {
					if (FrameworkInit.Instance.isNetLog) {
						Debug.Log ("当前无公告");
					}
				}
				Debug.Log ("公告获取成功 length=" + GameData.notice.Count);
				
			}
		}catch(System.Exception e){
			Debug.LogError("GetNoticeCallBack Err = " + e.Message );
		}	
	}
	/// <summary>
	/// 获取电话上获奖的配置
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="result">Result.</param>
	public static void GetLotteryInfoCallBack(int code,string result){
		if (FrameworkInit.Instance.isNetLog) {
			Debug.LogError("MyHttp: GetLotteryInfoCallBack code = " + code + " result = " + result );
		}
		try{
			JsonData data= JsonMapper.ToObject(result);
			// The code argument is replaced by the reply's own "code" field, so the branch below
			// rests on the JSON alone.
			code=int.Parse(data ["code"].ToString());
			if(code==0)
			{
				int[][] info=null;
				// "text" is read before the "info" check, so a success reply without "text"
				// throws. The Libao label is set only when "info" is present.
				string text=data ["text"].ToString();
				if (((IDictionary)data).Contains ("info")) {
					// Each "info" item is text of the form "a, b". Both parts are trimmed and
					// parsed, so "3, 20" gives {3, 20}, and an item with only one part throws.
					info=new int[data["info"].Count][];
					for(int i=0;i<data["info"].Count;i++)
					{
						string temp=data["info"][i].ToString();
						info[i]=new int[2];
						string[] temp1=temp.Split(',');
						for(int j=0;j<2;j++)
						{
							info[i][j]=int.Parse(temp1[j].Trim());
						}
					}
					Debug.Log(" text=="+text);
					Libao.Instance.dazhuanpanText.text=text;
				}
			}
		}catch(System.Exception e){
			Debug.LogError("GetLotteryInfoCallBack Err = " + e.Message );
		}	
	}
	/// <summary>
	/// 获取电话上转盘拉取
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="result">Result.</param>
	public static void GetLotteryPlayCallBack(int code,string result){
		if (FrameworkInit.Instance.isNetLog) {
			Debug.LogError("MyHttp: GetLotteryPlayCallBack code = " + code + " result = " + result );
		}
		try{
			if(code==0)
			{
				JsonData data= JsonMapper.ToObject(result);
				// On success, the server's "index" goes to Map.kaishichoujiang. A reply without
				// "index" does nothing and leaves Map.kaishi unchanged.
				if(((IDictionary)data).Contains("index")){
					int index=int.Parse(data["index"].ToString());
					Debug.Log("index =="+index);
					Map.Instance.kaishichoujiang(index);
				}
			}else{
				// Failure codes and exceptions both reset Map.kaishi to false and show the network
				// tip.
				Map.Instance.kaishi=false;
				GameData.Instance.openTips("链接失败，请检查网络");
			}
		}catch(System.Exception e){
			Debug.LogError("GetLotteryPlayCallBack Err = " + e.Message );
			Map.Instance.kaishi=false;
			GameData.Instance.openTips("链接失败，请检查网络");
		}	
	}
	/// <summary>
	/// 获取电话上信息上传
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="result">Result.</param>
	public static void GetLotteryPhoneCallBack(int code,string result){
		if (FrameworkInit.Instance.isNetLog) {
			Debug.LogError("MyHttp: GetLotteryPhoneCallBack code = " + code + " result = " + result );
		}
		try{
			if(code==0)
			{
				Map.Instance.closeZhongjiang();
				GameData.Instance.openTips("信息上传成功");
				Debug.Log("信息上传成功");
			}else{
				GameData.Instance.openTips("链接失败，请检查网络");
				
			}
		}catch(System.Exception e){
			Debug.LogError("GetLotteryPhoneCallBack Err = " + e.Message );
			GameData.Instance.openTips("链接失败，请检查网络");
		}	
	}
	/// <summary>
	/// 获取广告图片配置
	/// </summary>
	/// <param name="code">Code.</param>
	/// <param name="result">Result.</param>
	public static void getGuangGaoCallBack(int code,string result){
		if (FrameworkInit.Instance.isNetLog) {
			Debug.LogError("MyHttp: getGuangGaoCallBack code = " + code + " result = " + result );
		}
		try{
			if(code==0)
			{
				// A trimmed reply of "1" loads the ad image named "guanggao" and stops. Any other
				// reply is split on '@', with field 2 as a version and field 3 as an image path.
				result=result.Trim();
				if(result.Equals("1")){
				AdManager.Instance.LoadAdImage("guanggao");
					return;
				}
				string[] message=result.Split('@');
				
				string ver=message[2];
				// The download starts only when MyHttp.getFileVerIsNew(ver, adver) returns true,
				// and backslashes in the path become forward slashes. A reply with fewer than four
				// fields throws and is logged.
				if(MyHttp.getFileVerIsNew(ver,AdManager.Instance.adver)){
				string imageUrl=message[3].Replace("\\","/");
				AdManager.Instance.DownLoadNewAdImage(imageUrl,ver);
				}
			}else{
				Debug.Log("广告载入失败");
			}
		}catch(System.Exception e){
			Debug.LogError("getGuangGaoCallBack Err = " + e.Message );
		}	
	}
	/// <summary>
	/// Assigns the first 26 comma-separated values in order, from index 0 to kaiguan_1 through
	/// index 25 to kaiguan_guanggao. Any values past the 26th are ignored.
	/// </summary>
	public static void setOffOn(string offons){
	
	string[] Offons=offons.Split(',');
		if (Offons == null) {
			Debug.LogError("MyData==>setOffOn: offon==null");
			return;
		}
		// Parsing stops at the first missing or non-integer value. Fields before it keep their new
		// values, later fields keep their old ones, and the error is logged.
		try{
			GameData.kaiguan_1=int.Parse(Offons[0]);
			GameData.kaiguan_2=int.Parse(Offons[1]);
			GameData.kaiguan_3=int.Parse(Offons[2]);
			GameData.kaiguan_4=int.Parse(Offons[3]);
			GameData.kaiguan_5=int.Parse(Offons[4]);
			GameData.kaiguan_6=int.Parse(Offons[5]);
			GameData.kaiguan_7=int.Parse(Offons[6]);
			GameData.kaiguan_8=int.Parse(Offons[7]);
			GameData.kaiguan_9=int.Parse(Offons[8]);
			GameData.kaiguan_10=int.Parse(Offons[9]);
			GameData.kaiguan_11=int.Parse(Offons[10]);
			GameData.kaiguan_12=int.Parse(Offons[11]);
			GameData.kaiguan_SDK_other_13=int.Parse(Offons[12]);
			GameData.kaiguan_SDK_YD_14=int.Parse(Offons[13]);
			GameData.kaiguan_SDK_DX_15=int.Parse(Offons[14]);
			GameData.kaiguan_SDK_LT_16=int.Parse(Offons[15]);
			GameData.kaiguan_moni1_17=int.Parse(Offons[16]);
			GameData.kaiguan_moni2_18=int.Parse(Offons[17]);
			GameData.kaiguan_yifu_19=int.Parse(Offons[18]);
			GameData.kaiguan_choujiang_20=int.Parse(Offons[19]);
			GameData.kaiguan_qiangjinbi_21=int.Parse(Offons[20]);
			GameData.kaiguan_SDK_MM_22=int.Parse(Offons[21]);
			GameData.kaiguan_wobilibao_23=int.Parse(Offons[22]);
			GameData.kaiguan_MM_shenhe=int.Parse(Offons[23]);
			GameData.kaiguan_3cijifei=int.Parse(Offons[24]);
			GameData.kaiguan_guanggao=int.Parse(Offons[25]);
			Debug.Log ("cs finish");
		}catch(System.Exception e){
			Debug.LogError("MyData==>setOffOn:==>" +offons+" error"+ e.ToString());
		}

	}
	/// <summary>
	/// Each "type,num" entry adds num to one balance: type 0 to gold, 1 to diamond, 2 to itemNum[1]
	/// and 3 to itemNum[2]. Other types are skipped and left out of the summary. For example,
	/// "0,100;1,5" adds 100 gold and 5 diamonds.
	/// </summary>
	public static string setCdkData(string st)
	{
		string reward=string.Empty;
		string[] entries=st.Split(';');
		// A malformed entry throws after earlier entries have already been added to GameData, and
		// SaveData.save is then not reached.
		for (int i = 0; i < entries.Length; i++) {
			string[] temp=entries[i].Split(',');
			int type=int.Parse(temp[0]);
			int num=int.Parse(temp[1]);
			switch(type)
			{
			case 0:
				GameData.gold+=num;reward+="金币+"+num+",";
				break;
			case 1:
				GameData.diamond+=num;reward+="钻石+"+num+",";
				break;
			case 2:
				GameData.itemNum[1]+=num;reward+="变身+"+num+",";
				break;
			case 3:
				GameData.itemNum[2]+=num;reward+="护盾+"+num+",";
				break;
			}
		}
		Music.Instance ().playSound (3);
		// Removes the trailing comma. When no entry had a known type, the summary is empty and
		// Substring throws, so the caller shows its invalid-code tip.
		reward = reward.Substring (0, reward.Length - 1);
		SaveData.save ();
		return reward;
	}
}
