/*
 * Exposes the middileMap prefab array through a static Instance set in Awake.
 */
using UnityEngine;

public class MyCommon : MonoBehaviour {
	public static MyCommon Instance;


    //地图素材
    public GameObject[] middileMap;

    public void Awake()
    {
        Instance = this;
    }
}
