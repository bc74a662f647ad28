/*
 * Each frame, slides this object left at GameData.bgSpeed units per second, unless LevelControl
 * reports a pause.
 */
using UnityEngine;

public class ScrollMove : MonoBehaviour
{
    private Transform myTransform;

    void Start()
    {
        myTransform = transform;
    }

    //  update函数主要用来移动长带
    void Update()
    {
        // With no LevelControl instance, scrolling never pauses.
        if (LevelControl._Instance != null && LevelControl._Instance.isPause)
            return;
        myTransform.position += Vector3.left * GameData.bgSpeed * Time.deltaTime;
    }

}
