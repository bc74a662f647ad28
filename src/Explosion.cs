/*
 * Deals area damage to PlaneM components within radius on a layer mask chosen by bulletType. A
 * disposable explosion damages everything in range once, on its first Update; otherwise it repeats
 * the overlap every damageInterval seconds until duration runs out.
 */
using UnityEngine;

public class Explosion : MonoBehaviour {

    public BulletType bulletType;
    public int damage;
    public float damageInterval;
    public float duration;
    public bool isDisposable;

    public float radius;  

    LayerMask layer;

    private float timer;
    private float durationLeft;
    Collider[] hits;
    private Transform myTransform;
    private bool stopHurt = false;

    void Start()
    {
        durationLeft = duration;
        myTransform = this.transform;
        stopHurt = false;
        if (bulletType == BulletType.Enemy)
        {
            // Any other bulletType leaves the mask at its default of no layers, so nothing is hit.
            layer = 1 << 9;
        }
        else if (bulletType == BulletType.Player)
        {
            layer = 1 << 8;
        }
    }

    void Update()
    {

        if (!stopHurt)
        {
            if (isDisposable)
            {
                hits = Physics.OverlapSphere(myTransform.position, radius, layer);

                if (hits.Length != 0)
                {
                    for (int i = 0; i < hits.Length; i++)
                    {
                        // Every collider matched by the mask is expected to carry PlaneM.
                        hits[i].transform.GetComponent<PlaneM>().Hit(
                            damage);
                    }

                }
            }
            // Set after the first frame whatever isDisposable is, so the one-shot block never runs
            // twice.
            stopHurt = true;
        }

        if (!isDisposable)
        {
            if (durationLeft > 0)
            {
                durationLeft -= Time.deltaTime;
                // timer starts at 0, so the first pulse lands on the first frame; with
                // damageInterval 0.5 and duration 2 the targets take about four pulses.
                if (timer <= 0)
                {
                    hits = Physics.OverlapSphere(myTransform.position, radius, layer);
                    if (hits.Length != 0)
                    {
                        for (int i = 0; i < hits.Length; i++)
                        {
                            if (timer <= 0)
                            {
                                hits[i].transform.GetComponent<PlaneM>().Hit(damage);
                            }
                        }

                    }

                    timer = damageInterval;
                }
                timer -= Time.deltaTime;
            }
        }
    }
}
