/*
 * Runs the tutorial overlay. showGuide turns on the guide camera and black mask and, when the talk
 * table has an entry for the step, spawns a dialog half a second later. onClick advances
 * GameData.guideProgress; at steps 4, 14 and 19 it shows the drag finger, or grants an item and
 * points at a skill button. A target is highlighted by reparenting it under targetParent, above
 * the mask. setTargetParent stores the old parent and sibling index in two dictionaries keyed by
 * the transform, and setTargetParentOld restores them, so each lift must be paired with one
 * restore of the same transform.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 新手引导层
/// (每一步的对话、指引手指、把目标提到遮罩上高亮显示)
/// </summary>
public class GuideControl : MonoBehaviour
{
    /// <summary>
    /// Set in Awake; other scripts reach the overlay through this field, so the last instance to
    /// wake is the one used.
    /// </summary>
    public static GuideControl instance;

    /// <summary>
    /// 引导是否进行中（对话结束时推进引导进度）
    /// </summary>
    [HideInInspector]
    public bool isGuideRun;
    /// <summary>
    /// 引导摄像机（引导层，显示Guide层的物体、遮罩、对话和手指）
    /// </summary>
    public GameObject p_guideCamera;
    /// <summary>
    /// 黑色遮罩
    /// </summary>
    public GameObject mask;
    /// <summary>
    /// 对话框预制体（TalkingControl）
    /// </summary>
    public GameObject talkPrefab;
    /// <summary>
    /// 点击的手指
    /// </summary>
    public GameObject guideHand;
    /// <summary>
    /// 拖动的手指
    /// </summary>
    public GameObject guideHand_drag;
    /// <summary>
    /// 高亮目标的父物体（在遮罩之上）
    /// </summary>
    public Transform targetParent;

    /// <summary>
    /// 高亮目标原来的父物体
    /// </summary>
    private Dictionary<Transform, Transform> oldParent = new Dictionary<Transform, Transform>();
    /// <summary>
    /// 高亮目标原来的层级顺序
    /// </summary>
    private Dictionary<Transform, int> oldIndex = new Dictionary<Transform, int>();

    void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// 显示引导：打开引导层，这一步有对话时弹出对话框
    /// </summary>
    /// <param name="id">引导步骤（对话表中的引导步骤）</param>
    public IEnumerator showGuide(int id)
    {
        // Set before the talk lookup, so the guide counts as running even when the step has no
        // dialog.
        isGuideRun = true;
        p_guideCamera.SetActive(true);
        mask.SetActive(true);
        // A step without talk data stops here, leaving the camera and mask on with no dialog.
        if (Talk.Instance.getTalkData(id + "") == null)
        {
            yield break;
        }
        yield return new WaitForSeconds(0.5f);
        GameObject talk = Instantiate(talkPrefab);
        talk.name = talkPrefab.name;
        // worldPositionStays false keeps the dialog's prefab-local layout under the guide camera.
        talk.transform.SetParent(p_guideCamera.transform, false);
        talk.GetComponent<TalkingControl>().setData(id + "");
    }

    /// <summary>
    /// 引导点击：进入下一步
    /// </summary>
    public void onClick()
    {
        // The increment comes before the switch, so each case matches the step just entered: a
        // click at step 13 lands on 14 and grants the transform item.
        GameData.guideProgress++;
        switch (GameData.guideProgress)
        {
            //拖动机甲
            case 4:
                guideHand_drag.SetActive(true);
                break;
            //送一个变身道具，点击变身
            case 14:
                clickSkill(1, 0);
                break;
            //送一个护盾道具，点击护盾
            case 19:
                clickSkill(2, 1);
                break;
        }
    }

    /// <summary>
    /// 送一个道具，手指指向道具按钮
    /// </summary>
    /// <param name="item">道具</param>
    /// <param name="skill">道具按钮</param>
    void clickSkill(int item, int skill)
    {
        // item indexes GameData.itemNum and skill indexes GameHUD.skill; for example,
        // clickSkill(2, 1) adds one to itemNum[2] and points the finger at skill[1].
        GameData.itemNum[item]++;
        GameHUD.Instance.setItemNum();
        teachingManager._Instance.currentButton = GameHUD.Instance.skill[skill].transform;
        setTargetParent2(teachingManager._Instance.currentButton);
    }

    /// <summary>
    /// 关闭拖动的手指
    /// </summary>
    public void closeGuideHand_drag()
    {
        guideHand_drag.SetActive(false);
    }

    /// <summary>
    /// 打开引导层，把目标提到遮罩上
    /// </summary>
    public void setTargetParent(Transform target)
    {
        p_guideCamera.SetActive(true);
        mask.SetActive(true);
        // Entries are keyed by transform. Lifting a transform that already sits under targetParent
        // would record targetParent as its old parent, so lift each target once per restore.
        oldParent[target] = target.parent;
        oldIndex[target] = target.GetSiblingIndex();
        // worldPositionStays true keeps the target at the same screen spot while it moves to the
        // layer above the mask.
        target.SetParent(targetParent, true);
    }

    /// <summary>
    /// 把目标提到遮罩上，并用手指指向它
    /// </summary>
    public void setTargetParent2(Transform target)
    {
        setTargetParent(target);
        guideHand.SetActive(true);
        // The finger goes to the target's world position, which the reparenting above kept
        // unchanged.
        guideHand.transform.position = target.position;
    }

    /// <summary>
    /// 把目标放回原处，关闭手指
    /// </summary>
    public void setTargetParentOld(Transform target)
    {
        // The dictionary lookup throws if the transform was never lifted. The parent is restored
        // before the sibling index, because the index only has meaning among the old siblings.
        target.SetParent(oldParent[target], true);
        target.SetSiblingIndex(oldIndex[target]);
        oldParent.Remove(target);
        oldIndex.Remove(target);
        // Only the tap finger is hidden; the guide camera and mask stay on, so callers turn them
        // off themselves, as Lobby.zhuangbeiFuwuqi does.
        guideHand.SetActive(false);
    }
}
