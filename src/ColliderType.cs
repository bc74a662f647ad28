/*
 * Tags a collider with a type byte that Bullet reads to choose its reflection axis.
 */
using UnityEngine;

public class ColliderType : MonoBehaviour {

    //0 挡板  1边框
    public byte type;

    

}
