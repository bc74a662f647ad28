/*
 * Packs the player summary and the whole local save into JSON for upload, and restores the save
 * from a server copy.
 */
using UnityEngine;
using LitJson;
public class RawData {
	/// <summary>
	/// One shared object is cleared and refilled on each gameDataToJsonData call, so every caller
	/// receives the same instance.
	/// </summary>
	private static JsonData json = new JsonData();
	private static string gold;
	private static string lv ;
	private static string diamond;
	private static string nickname;
	private static string gameUid ;
	private static string uid;
	private static string tag;
	private static long ram;
	private static string channel;


	public static JsonData gameDataToJsonData() {

		json.Clear ();
		uid = MyData.myUid;
		gameUid = MyData.gameUid;
		channel = MyData.gameCid;
		gold = GameData.gold.ToString();
		diamond = GameData.diamond.ToString();
		lv = GameBean.heroBean[GameData.zhuangbeiID[0]].lv.ToString();//当前主角等级
		nickname = uid;
		ram = GameData.ram;
		tag = getGameData();
		json["uid"] = uid;
		json["gameUid"] = gameUid;
		json["channel"] = channel;
		json["gold"] = gold;
		json["diamond"] = diamond;
		json["lv"] = lv;
		json["nickname"] = nickname;
		json["ram"] = ram;
		json["tag"] = tag;
		return json;
	}
	
	private static string getGameData() {
		JsonData jsonData = JsonMapper.ToObject(PlayerPrefs.GetString(SaveData.KEY, "{}"));//本地存档
		string tagData = jsonData.ToJson();
		Debug.Log("getGameData===>" + tagData);
		return tagData;

	}
	private static void setGameData(string tagData) {
		JsonData jsonData = LitJson.JsonMapper.ToObject(tagData);
		PlayerPrefs.SetString(SaveData.KEY, jsonData.ToJson());
		PlayerPrefs.Save();
		// The server tag replaces the saved PlayerPrefs text, is flushed, and then SaveData.read
		// reloads it. ram reaches GameData only after this succeeds.
		SaveData.read();
	}
	public static void jsonDataToGameData(JsonData jsonD) {
		ram = long.Parse(jsonD["ram"].ToString());
		tag = jsonD["tag"].ToString();
		setGameData(tag);
		GameData.ram = ram;

	}
}
