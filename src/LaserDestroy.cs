/*
 * Destroys its object destroyTime seconds after DoDestroy is called.
 */
using UnityEngine;

public class LaserDestroy : MonoBehaviour {

    public float destroyTime;
    public void DoDestroy()
    {
        Destroy(this.gameObject, destroyTime);
    }

}
