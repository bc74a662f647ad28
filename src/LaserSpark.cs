/*
 * Fades the first material's _TintColor to transparent white and back in 0.08-second legs,
 * forever, eased by curve.
 */
using UnityEngine;
using DG.Tweening;

public class LaserSpark : MonoBehaviour {

    public MeshRenderer mr;
    public AnimationCurve curve;

    void Start()
    {
        ChangeColor();
    }

    void ChangeColor()
    {

        mr.materials[0].DOColor(new Color(1, 1, 1, 0), "_TintColor", 0.08f).SetLoops(-1, LoopType.Yoyo).SetEase(curve);
    }

}
