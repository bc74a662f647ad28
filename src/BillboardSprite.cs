/*
 * Each frame copies the assigned camera's Euler angles onto this object, then points its forward
 * direction along that forward turned by rotateAngle about Y.
 */
using UnityEngine;

public class BillboardSprite : MonoBehaviour
{

    public Camera camera;
    private Transform MyTransform;
    public float rotateAngle;
    // Use this for initialization
    void Start()
    {
        MyTransform = transform;
    }

    // Update is called once per frame
    void Update()
    {
        MyTransform.eulerAngles = camera.transform.eulerAngles;
        MyTransform.forward = Quaternion.Euler(0, rotateAngle, 0) * MyTransform.forward;
    }
}
