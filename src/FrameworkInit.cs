/*
 * Bootstraps the game: Awake registers Instance, turns logging off on Android, keeps this object
 * across scene loads, loads startScene by its enum name and picks downPath by platform. Start then
 * caps the frame rate at 45.
 */
using UnityEngine;

public class FrameworkInit : MonoBehaviour {
	public bool isNet = true;
	public bool isNetLog = true;
	public bool isSvnSave = true;
	public bool isShowGuide = true;
    public bool isOpenAllLevel = false;

	public static FrameworkInit Instance;
	public LoadLevel.SceneName startScene;

	public static string downPath;
    public GameObject gameCamera;
    public GameObject gameWorldCanvas;

    public static float gravity = 45f;
    public static float dTime = 0.022f;
        
    void Awake ()
    {
        Instance = this;

        if (Application.platform == RuntimePlatform.Android)//判断平台是否是Android
        {
            //清空所有debug输出
            Debug.logger.logEnabled = false;
        }
        // Called before init, so this object survives the scene load that init starts.
        DontDestroyOnLoad(this.gameObject);
        init();
	}

    public void Start()
    {
        Application.targetFrameRate = 45;
    }
	private void init()
    {
        LoadLevel.loadNewLevel(startScene.ToString());

        //根据平台设置下载路径

        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            downPath = Application.dataPath + "/Resources/DownLoad/";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            // Any other platform leaves downPath null.
            downPath = Application.persistentDataPath + "/";
        }
	}
}
