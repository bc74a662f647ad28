/*
 * Sets up one level button on the map from its saved stars and level type, and gates clicks on it.
 * Start reads the GameObject's name as the level index and picks the star field for the current
 * mode (0 normal, 1 hero). It then chooses a sprite from Map.Instance.levelType and toggles two
 * children: child 0 holds the number label, and child 1 is shown only when the level has more than
 * one star. open uses the same index and mode to either show a tip or pass the index to
 * Map.Instance.openLevelInfo.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenLevel : MonoBehaviour {
    private Transform mTransform;
    private int id;
    
	// Use this for initialization
	void Start () {
        mTransform = transform;
        // The object's name must be a plain integer, because it indexes both GameBean.levelBean
        // and GameData.levelData; a name of "3" selects the fourth entry of each.
        id = int.Parse(name);
        int starLevel = 0;
        if (GameData.levelType == 0)//0普通1英雄
        {
            starLevel = GameBean.levelBean[id].star;
        }
        else
        {
            starLevel = GameBean.levelBean[id].starYX;
        }
        // Sprite slots by level type, for below one, exactly one and more than one star: type 0
        // uses 0, 1, 2; type 1 uses 3, 4, 4; type 2 uses 5, 6, 6.
        if (starLevel > 1) {//直接进
            if (GameData.levelData[id].type == 0) {
                mTransform.GetComponent<Image>().sprite = Map.Instance.levelType[2];
            }
            else if (GameData.levelData[id].type == 1)
            {
                mTransform.GetComponent<Image>().sprite = Map.Instance.levelType[4];
                mTransform.GetChild(0).gameObject.SetActive(false);
            }
            else if (GameData.levelData[id].type == 2)
            {
                mTransform.GetComponent<Image>().sprite = Map.Instance.levelType[6];
                mTransform.GetChild(0).gameObject.SetActive(false);
            }
            mTransform.GetChild(1).gameObject.SetActive(true);
        }
        else if (starLevel == 1)
        {//打开
            if (GameData.levelData[id].type == 0) {
                mTransform.GetComponent<Image>().sprite = Map.Instance.levelType[1];
            }
            else if (GameData.levelData[id].type == 1)
            {
                mTransform.GetComponent<Image>().sprite = Map.Instance.levelType[4];
                mTransform.GetChild(0).gameObject.SetActive(false);
            }
            else if (GameData.levelData[id].type == 2)
            {
                mTransform.GetComponent<Image>().sprite = Map.Instance.levelType[6];
                mTransform.GetChild(0).gameObject.SetActive(false);
            }
            mTransform.GetChild(1).gameObject.SetActive(false);
        }
        else
        {
            if (GameData.levelData[id].type == 0) {//未打开
                mTransform.GetComponent<Image>().sprite = Map.Instance.levelType[0];
            }
            else if (GameData.levelData[id].type == 1)
            {
                mTransform.GetComponent<Image>().sprite = Map.Instance.levelType[3];
            }
            else if (GameData.levelData[id].type == 2)
            {
                mTransform.GetComponent<Image>().sprite = Map.Instance.levelType[5];
            }
            mTransform.GetChild(0).gameObject.SetActive(false);
            mTransform.GetChild(1).gameObject.SetActive(false);
        }
        // Resizes the image to match whichever sprite was assigned above.
        mTransform.GetComponent<Image>().SetNativeSize();
        Text text = mTransform.GetChild(0).GetComponent<Text>();
        // Shows the level number one-based and padded to two digits: index 4 gives "05", and index
        // 9 gives "10".
        if (id < 9)
        {
            text.text = "0"+(id+1);
        }
        else
        {
            text.text = ""+(id+1);
        }
	}
    public void open() {
        if (GameData.levelType == 0)//0普通1英雄
        {
            // A level opens only once the current mode's star count is at least 1; otherwise a tip
            // is shown and the info panel is not opened.
            if (GameBean.levelBean[id].star < 1)
            {
                GameData.Instance.openTips("请通关第" + id + "关");
                return;
            }
        }
        else {
            if (GameBean.levelBean[id].starYX < 1)
            {
                GameData.Instance.openTips("请通关第" + id + "关");
                return;
            }
        }
        Map.Instance.openLevelInfo(id);
    }
}
