/*
 * Serializable pool entry pairing an id and prefab with a count and a stack of instances.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class BulletObject
{
    public int id;
    public GameObject prefab;
    public int count;

    public Stack<GameObject> prefabStack;
}
