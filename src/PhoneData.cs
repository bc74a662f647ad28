/*
 * Holds device and channel identity strings as static fields. setPhoneData fills them from a JSON
 * object, or initCeShi fills them with fixed desktop test values, and getPhoneData writes them
 * back out under the same 19 keys. setPhoneData also sets MyData.merchant, and initCeShi
 * additionally sets MyData's uid, cid and version fields.
 */
using LitJson;
using UnityEngine;

public class PhoneData{
	//========服务器端没有下面这些值
	/// <summary>
	/// 平台类型 为了与1.0区分
	/// </summary>
	public static string sdkid;
	/// <summary>
	/// 终端商编码
	/// </summary>
	public static string cpid;
	/// <summary>
	/// 游戏唯一识别码
	/// </summary>
	public static string appid;
	/// <summary>
	/// 平台类型，
	/// </summary>
	public static string sdktype;
	/// <summary>
	/// 平台版本
	/// </summary>
	public static string sdkversion;
	/// <summary>
	/// 该游戏在该平台的唯一识别码
	/// </summary>
	public static string channelid;
	//=======下面的值参与玩家身份识别，渠道查询，及游戏版本。是唯一不变的。
	/// <summary>
	/// 包名
	/// </summary>
	public static string packageName;
	/// <summary>
	/// 游戏VersionCode 字符串类型
	/// </summary>
	public static string versionCode;
	/// <summary>
	/// 游戏版本号
	/// </summary>
	public static string versionName;
	/// <summary>
	/// 游戏名称
	/// </summary>
	public static string appName;
	/// <summary>
	/// 手机mac地址
	/// </summary>
	public static string mac;
	/// <summary>
	/// imei标示
	/// </summary>
	public static string imei;
	/// <summary>
	/// 手机imsi号
	/// </summary>
	public static string imsi;
	/// <summary>
	/// 手机运营商
	/// </summary>
	public static string operator1;
	/// <summary>
	/// AndroidId
	/// </summary>
	public static string androidId;
	/// <summary>
	/// 手机型号
	/// </summary>
	public static string model;
	/// <summary>
	/// 系统版本
	/// </summary>
	public static string level;
	/// <summary>
	/// Sdk版本
	/// </summary>
	public static string version;
	/// <summary>
	/// 屏幕分辨率
	/// </summary>
	public static string screensize;

/// <summary>
/// 电脑测试
/// </summary>
	public static void  initCeShi() {
		// Fixed values for running without a device. androidId is the four-letter text "null", not
		// a null reference.
		sdkid = "1.0";
		cpid = "c001";
		appid = "100";
		sdktype = "uk";
		sdkversion = "1.0";
		channelid = "0";
		packageName = "com.fenvovex.zhuzhuxia";
		versionCode = "1";
		versionName = "1.0";
		appName = "Zhuzhuxia";
		mac = "02:00:00:00:00:00";
		imei = string.Empty;
		imsi = string.Empty;
		operator1 = "cm";
		androidId = "null";
		model = "dev的电脑";
		level = string.Empty;
		version = string.Empty;
		screensize = "1920x1080";
		MyData.myUid = "19b02e9fc3c15684";
		MyData.gameUid = "11";
		MyData.gameCid = "10000";
		MyData.gameVer = "2.0";
		MyData.merchant = "cm";
	}

	public static void setPhoneData(string jsonString) {
		try {
		// Every key must be present. A missing one throws and the catch logs it; fields assigned
		// before it keep their new values, while later fields and MyData.merchant keep their old
		// ones.
		JsonData js = LitJson.JsonMapper.ToObject(jsonString);
		sdkid = js["sdkid"].ToString();
		cpid = js["cpid"].ToString();
		appid = js["appid"].ToString();
		sdktype = js["sdktype"].ToString();
		sdkversion = js["sdkversion"].ToString();
		channelid = js["channelid"].ToString();
		packageName = js["packageName"].ToString();
		versionCode = js["versionCode"].ToString();
		versionName = js["versionName"].ToString();
		appName = js["appName"].ToString();
		mac = js["mac"].ToString();
		imei = js["imei"].ToString();
		imsi = js["imsi"].ToString();
		operator1 = js["operator1"].ToString();
		androidId = js["androidId"].ToString();
		model = js["model"].ToString();
		level = js["level"].ToString();
		version = js["version"].ToString();
		screensize = js["screensize"].ToString();
			MyData.merchant=operator1;
		} catch (System.Exception e) {
		Debug.LogError("setPhoneData=>error:=>" + e);
		}
	}
	public static string getPhoneData() {
		// Uses the same 19 key names that setPhoneData reads, so when every field is set, its
		// output can be fed back to setPhoneData.
		JsonData jsonData = new JsonData();
		jsonData["sdkid"] = sdkid;
		jsonData["cpid"] = cpid;
		jsonData["appid"] = appid;
		jsonData["sdktype"] = sdktype;
		jsonData["sdkversion"] = sdkversion;
		jsonData["channelid"] = channelid;
		jsonData["packageName"] = packageName;
		jsonData["versionCode"] = versionCode;
		jsonData["versionName"] = versionName;
		jsonData["appName"] = appName;
		jsonData["mac"] = mac;
		jsonData["imei"] = imei;
		jsonData["imsi"] = imsi;
		jsonData["operator1"] = operator1;
		jsonData["androidId"] = androidId;
		jsonData["model"] = model;
		jsonData["level"] = level;
		jsonData["version"] = version;
		jsonData["screensize"] = screensize;
		return jsonData.ToJson();
	}
}
