using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// 切换场景
/// </summary>
public class LoadLevel {
	
	/// <summary>
	/// 场景名称. 使用前需要将场景添加到 File——BuildSetting——ScenesInBuild 中
	/// </summary>
	/// <value>The name of the scene.</value>
	public  static  string sceneName { get; protected set;}
		
	public enum SceneName
	{
		Start,
		Loading,
		Logo,
		CG,
		Cover,
		Lobby,
		SelectLevel,
		Map,
		Game,
		GameHUD,
		DebugHUD,
		Pause,
		Win,
		Fail 
	}
	public static void loadNewLevel(string name) {
		sceneName = name;
		SceneManager.LoadScene(name);	
	}
	/// <summary>
	/// 读取场景. 使用前需要将场景添加到 File——BuildSetting——ScenesInBuild 中
	/// </summary>
	/// <param name="name">Name.</param>
	public static void loadLevel(string name) {
		Debug.Log ("Load Scene Name: " + name);

		sceneName = name;
		SceneManager.LoadScene ("Loading");	

		
	}
	/// <summary>
	/// 一次读取多个场景. 适用于切换场景是没有加载画面的时候 使用前需要将场景添加到 File——BuildSetting——ScenesInBuild 中
	/// </summary>
	/// <param name="name">Name.</param>
	public static void loadLevelAdd(string name) {
		SceneManager.LoadScene(name, LoadSceneMode.Additive);
	}
	public static void unLoadLevel(string name) {
		SceneManager.UnloadScene(name);
	}

}
