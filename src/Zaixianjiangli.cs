/*
 * Drives a timed reward panel, with progress read from SaveData.miao as seconds and compared
 * against the minute marks in GameData.zaixianTime. Update redraws the fill bar every frame, calls
 * set for each node to count newly reached unclaimed marks, and refreshes the tip. lingquItem
 * spends one counted reward, marks the first unclaimed slot in GameData.zaixianLingqu, rolls a
 * prize and saves. claimableCount is shared by set and lingquItem and decides when the claim
 * button and the tip swap visibility.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class Zaixianjiangli : MonoBehaviour {
    static Zaixianjiangli instance;
    System.Random rand;
    public GameObject lingqu;//领取按钮
    public GameObject tiao;//描框
    public Image tiao1;//进度条
    public GameObject[] timeIcon;//对号
    public Text[] timeText; //时间文本
    public Text Tips;//提示
    string fenStr;
    string miaoStr;
    int fen;
    int claimableCount;//可领取数

    /// <summary>
    /// Returns the instance stored in Start, so it is null until a panel has started.
    /// </summary>
    public static Zaixianjiangli Instance()
    {
        return instance;
    }
    // Use this for initialization
    void Start () {
        instance = this;
        rand = new System.Random();
        lingqu.SetActive(false);//刚开始领取按钮为false
        claimableCount = 0;//可领取为0
        for (int i = 0; i < GameData.zaixian.Length; i++)
        {
            timeIcon[i].SetActive(false);                 //刚开始时把对号设为false
            timeText[i].text = GameData.zaixianTime[i] + "分钟";//设置刻度
            set(i);
        }

        if (GameData.zaixianLingqu[4] > 0)
        {
            Tips.text = "今日所有奖励已领取";
        }


    }
	
	// Update is called once per frame
	void Update () {
       
        // Integer division truncates, so 450 seconds count as 7 minutes.
        fen = SaveData.miao / 60;
      
        // Each mark owns a fixed share of the bar (0.153, 0.362, 0.569, 0.778, 1). Inside a
        // segment, the fill scales that share by elapsed seconds over the mark's seconds, and it
        // is raised to the previous share if lower. With marks at 5 and 10 minutes and 450 seconds
        // elapsed, the second branch gives 0.362*450/600 = 0.27.
        if (fen < GameData.zaixianTime[0])
        {
            tiao1.fillAmount = 0.153f * SaveData.miao /( GameData.zaixianTime[0] * 60);
            
        }
        else if (fen < GameData.zaixianTime[1])
        {
            tiao1.fillAmount = 0.362f * SaveData.miao/( GameData.zaixianTime[1] * 60);
            if (tiao1.fillAmount < 0.153f)
            {
                tiao1.fillAmount = 0.153f;
               
            }
        }
        else if (fen < GameData.zaixianTime[2])
        {
            tiao1.fillAmount = 0.569f * SaveData.miao/( GameData.zaixianTime[2] * 60);
            if (tiao1.fillAmount < 0.362f)
            {
                tiao1.fillAmount = 0.362f;
               
            }
            
        }
        else if (fen < GameData.zaixianTime[3])
        {
            tiao1.fillAmount = 0.778f * SaveData.miao /( GameData.zaixianTime[3] * 60);
            if (tiao1.fillAmount < 0.569f)
            {
                tiao1.fillAmount = 0.569f;
               
            }
            
        }
        else
        {
            tiao1.fillAmount = 1f * SaveData.miao /( GameData.zaixianTime[4] * 60);
            if (tiao1.fillAmount < 0.778f)
            {
                tiao1.fillAmount = 0.778f;
              
            }
           
        }

        for (int i = 0; i < GameData.zaixian.Length; i++)
        {
            set(i);
        }

        if (GameData.zaixianLingqu[4] > 0)
        {
            Tips.text = "今日所有奖励已领取";
        }
        else
        {
            for (int i = 0; i < GameData.zaixianLingqu.Length; i++)
            {
                if (GameData.zaixianLingqu[i]<1 && claimableCount==0)
                {
                    // Counts the minutes left until the first unclaimed mark, and is shown only
                    // while nothing is claimable; a mark of 10 with 7 minutes passed reads 3.
                    Tips.text = "还需" + (GameData.zaixianTime[i] - fen) + "分钟就可以领取奖励";
                    break;
                }
            }
        }
	}

    //设置滑动条的
     void set(int id)
     {
     
        // Setting zaixian to 2 means a reached, unclaimed mark is counted once and skipped on
        // later frames, while already claimed marks only get their tick shown.
        if (GameData.zaixian[id] < 2 && fen >= GameData.zaixianTime[id])//如果这个节点还没有设置过并且超过了时间节点
         {
            timeIcon[id].SetActive(true);
            if (GameData.zaixianLingqu[id] < 1)//只要它没有被领取过，我就把状态设为2
            {
                GameData.zaixian[id] = 2;
                lingqu.SetActive(true);
                Tips.gameObject.SetActive(false);
                claimableCount++;
            }
                 
         }
    }

    //领取
    public void lingquItem()
    {
        
        if (claimableCount > 0)
        {
            claimableCount--;
            for (int i = 0; i < GameData.zaixianjiangliData.Count; i++)
            {
                if (GameData.zaixianLingqu[i] == 0)
                {
                    GameData.zaixianLingqu[i] = 1;//领取一个状态改为1
                    if (i == 4)//如果全领取完了
                    {
                        Tips.text = "今日所有奖励已领取";
				}
				
                    break;
                }
            }
            //===奖励列表===
            
            int roll = rand.Next(0, 100);
            int type = 0;
            int tu = 0;
            for (int i = 0; i < GameData.zaixianjiangliData.Count; i++)
            {
                if (roll <= GameData.zaixianjiangliData[i].jilv)
                {
                    tu = i;
                    type = GameData.zaixianjiangliData[i].type;
                    break;
                }
            }
            //发放奖励 0金币 1钻石 2变身 3护盾
            if (type == 0) { GameData.gold += GameData.zaixianjiangliData[tu].num; }
            else if (type == 1) { GameData.diamond += GameData.zaixianjiangliData[tu].num; }
            else { GameData.itemNum[type - 1] += GameData.zaixianjiangliData[tu].num; }
           
            if (claimableCount ==0)
            {
                lingqu.SetActive(false);
                Tips.gameObject.SetActive(true);
                
            }
            // Writes the updated claim flags and balances through SaveData.save after every claim.
            SaveData.save();
        }
    }
}
