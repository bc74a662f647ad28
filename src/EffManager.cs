/*
 * Pools effect instances per prefab: CreateObject hands back an inactive instance already made
 * from the same prefab, or instantiates and records a new one. Callers deactivate objects to
 * return them, RemoveObject stops tracking one, and every scene load empties all pools.
 */
using UnityEngine;
using System.Collections.Generic;

public class EffManager : MonoBehaviour
{
	static EffManager instance;
	/// <summary>
	/// Keyed by the prefab asset; each list holds every instance made from it, active or not.
	/// </summary>
	Dictionary<GameObject ,List<GameObject> > pools = new Dictionary<GameObject, List<GameObject>>();
	
	public static EffManager Instance{get{return instance;}}

	void Awake(){instance = this;}
	public GameObject CreateObject(GameObject obj,Vector3 position,Quaternion rotation)
	{
		if(pools.ContainsKey(obj))
		{
			for(int i=0;i<pools[obj].Count;i++)
			{
				if(!pools[obj][i].activeInHierarchy)
				{
					pools[obj][i].SetActive(true);
					pools[obj][i].transform.position = position;
					pools[obj][i].transform.rotation = rotation;
					return pools[obj][i];
				}
			}
			GameObject temp = Instantiate(obj, position, rotation);
			pools[obj].Add(temp);
			return temp;
		}
		else
		{
			List<GameObject> newList = new List<GameObject>();
			GameObject temp = Instantiate(obj, position, rotation);
		    newList.Add(temp);
		    pools.Add(obj, newList);
		    return temp;
		}
	}
	public void RemoveObject(GameObject obj,GameObject item)
	{
		if(pools.ContainsKey(obj))
			pools[obj].Remove(item);
	}
	
	void OnLevelWasLoaded()
	{
		pools.Clear();
	}
}
