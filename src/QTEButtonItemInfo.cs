/*
 * Drives one timed QTE button. It counts down from existTime, shows the remaining share in the
 * fill of its Slider child, and reports to QTEButtonUIManage through winType: 1 on timeout or
 * wrong order, 2 when the last button of a chain is released. Buttons form a chain through the
 * first and next links of QTEButtonInfo, and a release counts only when the previous link is
 * already clicked. While GameData.isteaching is set, neither failure is reported and an expired
 * button stays visible.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class QTEButtonItemInfo : MonoBehaviour, IPointerUpHandler 
{
    public QTEButtonInfo current = new QTEButtonInfo();
    private Image slider;
    private float timer;
    // Use this for initialization
    void Start()
    {
        // existTime is copied here at Start, so the creator must set it right after AddComponent,
        // before the first frame.
        timer = current.existTime;
        slider = transform.Find("Slider").GetComponent<Image>();
        if (GameData.isteaching)
        {
            
            GuideControl.instance.setTargetParent(transform);
        }

    }
    void OnDisable()
    {
        if (GameData.isteaching)
        {
        }

    }
    // Update is called once per frame
    void Update()
    {
        timer -= Time.deltaTime;
        // With existTime 3, the fill is 0.5 after 1.5 seconds.
        slider.fillAmount = timer / current.existTime;
        if (timer <= 0)
        {
            if (!current.isClick&&!GameData.isteaching)
            {
                QTEButtonUIManage._Instance.winType =1;
            }
            if(!GameData.isteaching) gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 抬起结束事件
    /// </summary>
    /// <param name="eventData"></param>
    public void OnPointerUp(PointerEventData eventData)
    {
        if (current.first == null || current.first.isClick)
        {
            // isClick is set before the button hides so that the next link's first.isClick test
            // passes. A lone button with no links wins on its first release.
            current.isClick = true;
            gameObject.SetActive(false);
            if (current.next == null)
            {
                QTEButtonUIManage._Instance.winType = 2;
            }
        }
        else
        {
            if ((current.first != null)&&!GameData.isteaching)
            {
                QTEButtonUIManage._Instance.winType = 1;
            }
        }
    }
}
[Serializable]
public class QTEButtonInfo
{
    public QTEButtonInfo next;//下一个
    public QTEButtonInfo first;//上一个
    public bool isClick;//是否被点击过
    public float existTime;//一个点击点的存活时间
}
