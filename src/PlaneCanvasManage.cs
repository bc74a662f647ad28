/*
 * Shows a one-line message on the canvas. ShowText fades the child Text in over one second with
 * DOTween, and a coroutine blanks it again one second later; a new message first stops the fade and
 * the timer of the one before. The instance registers itself as _instance in Awake, and its
 * coroutines are stopped when it is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlaneCanvasManage : MonoBehaviour {

    public static PlaneCanvasManage _instance;

    private Text text;

	// Use this for initialization
	void Awake () {
        _instance = this;
        text = transform.Find("Text").GetComponent<Text>();
    }
	
	void Start () {
		
	}
    void Update()
    {

    }

    public void ShowText(string str)
    {

        StopAllCoroutines();
        text.DOKill();
        text.color = new Color(text.color.r, text.color.g, text.color.b, 0);
        text.text = str;

        text.DOColor(new Color(text.color.r, text.color.g, text.color.b, 1),1f);
        StartCoroutine(ShowTextIE());
    }

    IEnumerator ShowTextIE()
    {
        yield return new WaitForSeconds(1f);
        text.color = new Color(text.color.r, text.color.g, text.color.b, 0);
    }

    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
