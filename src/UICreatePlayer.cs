/*
 * Shows the equipped character model on this screen and, on Enter, starts either the tutorial
 * level or the lobby.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class UICreatePlayer : MonoBehaviour {
    public GameObject[] players;
	// Use this for initialization
	void Start () {
        // GameData.zhuangbeiID[0] picks the model and must be a valid index into players; the
        // model is turned -90 degrees about y.
        GameObject chara = Instantiate(players[GameData.zhuangbeiID[0]]);
        chara.transform.SetParent(transform);
        chara.transform.localPosition = Vector3.zero;
        chara.transform.localRotation = Quaternion.Euler(0, -90, 0);
    }
    public void Enter()
    {
        // Progress below 100 wipes all PlayerPrefs and reloads save data from scratch. level0_00
        // loads only if progress is still 0 after that read.
        if (GameData.guideProgress < 100)
        {
            GameData.guideProgress = 0;
            PlayerPrefs.DeleteAll();
            SaveData.read();
        }
        if (GameData.guideProgress == 0)
            LoadLevel.loadNewLevel("level0_00");
        else
        {
            LoadLevel.loadNewLevel(LoadLevel.SceneName.Lobby.ToString());
        }
    }
}
