/*
 * Stores a list of path-point transforms and a point count for a craft's overall movement path.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlanePath : MonoBehaviour
{
    public List<Transform> pathList=new List<Transform>();            //飞机的整体移动路径
    public int count;                                                 //路径点个数

    private void Awake()
    {
        
    }
    private void Destroy()
    {
    }
}
