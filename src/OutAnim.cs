/*
 * Hides fengmianjinchang and shows fengmianchuchang when SwitchScene is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class OutAnim : MonoBehaviour {
    public GameObject fengmianjinchang;
    public GameObject fengmianchuchang;
    public void SwitchScene()
    {
        fengmianjinchang.SetActive(false);
        fengmianchuchang.SetActive(true);
    }
}
