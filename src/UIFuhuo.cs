using UnityEngine;

public class UIFuhuo : MonoBehaviour {
    public GameObject[] players;
    // Use this for initialization
    void Start () {
        players[GameData.zhuangbeiID[0]].SetActive(true);
    }
}
