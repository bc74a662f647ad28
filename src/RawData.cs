using UnityEngine;
using LitJson;
using System.Security.Cryptography;
public class RawData {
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
		
		return json;
	}
	
	private static string getGameData() {
		string tagData = string.Empty;
		JsonData jsonData = new JsonData();
		tagData = jsonData.ToJson();
		Debug.Log("getGameData===>" + tagData);
		return tagData;

	}
	private static void setGameData(string tagData) {
		JsonData jsonData = LitJson.JsonMapper.ToObject(tagData);
	}
	public static void jsonDataToGameData(JsonData jsonD) {


	}
}
