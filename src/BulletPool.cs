/*
 * Pools bullet GameObjects by configured id. Awake pre-instantiates count copies of each prefab as
 * inactive children of this object and records each prefab's id in GoToId. Pop and
 * PopWithoutActive hand out a pooled instance, creating one when the stack is empty, and Push
 * returns an instance deactivated. ClearPool destroys every child and empties each stack, so later
 * pops instantiate fresh copies.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
///	This class is manager bullet
/// </summary>
public class BulletPool : MonoBehaviour
{
	static BulletPool instance;
	public BulletObject[] pools;
	/// <summary>
	/// Maps a pool id to its index in pools; a duplicate id, or a duplicate prefab in GoToId, makes
	/// Add throw in Awake.
	/// </summary>
	Dictionary<int, int> poolIndex = new Dictionary<int, int>();
	public Dictionary<GameObject, int> GoToId = new Dictionary<GameObject, int>();
	public static BulletPool Instance
	{
		get { return instance; }
	}

	void Awake()
	{
		instance = this;
		for (int i = 0; i < pools.Length; i++)
		{
			poolIndex.Add(pools[i].id, i);
			GoToId.Add(pools[i].prefab, pools[i].id);
			pools[i].prefabStack = new Stack<GameObject>();
			for (int j = 0; j < pools[i].count; j++) 
			{
				var obj = Instantiate(pools[i].prefab);
				obj.transform.SetParent(transform);
				obj.SetActive(false);
				pools[i].prefabStack.Push(obj);
			}
		}
	}

	/// <summary>
	/// Pop the specified pool
	/// </summary>
	/// <param name="id">id.</param>
	public GameObject Pop(int id)
	{
		Debug.Log(pools[poolIndex[id]].prefabStack.Count);
		// An empty stack grows by one fresh instance that is pushed and then popped at once, so a
		// pop never fails for a known id.
		if (pools[poolIndex[id]].prefabStack.Count <= 0)
		{

			var obj = Instantiate(pools[poolIndex[id]].prefab);
			obj.transform.SetParent(transform);
			Push(obj, id);
		}
		var temp = pools[poolIndex[id]].prefabStack.Pop();
		temp.SetActive(true);
		return temp;
	}

	public GameObject PopWithoutActive(int id)
	{
		if (pools[poolIndex[id]].prefabStack.Count <= 0)
		{
			var obj = Instantiate(pools[poolIndex[id]].prefab);
			obj.transform.SetParent(transform);
			Push(obj, id);
		}
		var temp = pools[poolIndex[id]].prefabStack.Pop();
		// Handed out inactive so the caller can set position and stats before activating it.
		temp.SetActive(false);
		return temp;
	}
	/// <summary>
	/// Push the specified pool.
	/// </summary>
	/// <param name="id">id.</param>
	public void Push(GameObject obj, int id)
	{
		obj.SetActive(false);
		pools[poolIndex[id]].prefabStack.Push(obj);
	}

	public void ClearPool()
	{
		for (int i =0;i<transform.childCount;i++)
		{
			Destroy(transform.GetChild(i).gameObject);
		}

		//清空对象池object
		for (int j = 0; j < pools.Length;j++)
		{
			pools[j].prefabStack.Clear();
		}
	}
}
