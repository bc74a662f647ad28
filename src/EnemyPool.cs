/*
 * Keeps one stack of inactive enemy objects per prefab, reached through the static Instance set in
 * Awake. EnemyPop takes an object from a prefab's stack and creates one first if that stack is
 * empty. EnemyPush deactivates a returned object, zeroes its local position and stacks it again.
 * The stacks exist only once Start has run.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 敌人对象池
/// </summary>
public class EnemyPool : MonoBehaviour
{
    static EnemyPool instance;
    public GameObject[] enemyArray_perfab;
    Stack[] enemyStack;

    Transform transform_this;
    public static EnemyPool Instance
    {
        get { return EnemyPool.instance; }
        set { EnemyPool.instance = value; }
    }
    void Awake()
    {
        EnemyPool.Instance = this;
        transform_this = transform;
    }
    void Start()
    {
        enemyStack = new Stack[enemyArray_perfab.Length];
        for (int i = 0; i < enemyStack.Length; i++)
        {
            enemyStack[i] = new Stack();
        }
    }

    public void EnemyInit(int id)
    {
        GameObject obj = Instantiate(enemyArray_perfab[id]);
        obj.SetActive(false);
        enemyStack[id].Push(obj);
        obj.transform.parent = transform_this;
    }

    public void EnemyPush(GameObject obj)
    {
        PlaneM p = obj.GetComponent<PlaneM>();
        
        obj.SetActive(false);

        // The stack index is the PlaneM ID minus 201, so ID 203 goes back to stack 2.
        int index = (p.ID - 201);
      
        if (obj.activeSelf)
        {
            obj.SetActive(false);
        }
        obj.transform.localPosition = Vector3.zero;
        enemyStack[index].Push(obj);

    }


    public GameObject EnemyPop(int id)
    {
        if (enemyStack[id].Count == 0)
        {
            EnemyInit(id);
        }

        return enemyStack[id].Pop() as GameObject;
    }
}
