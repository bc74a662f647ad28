/*
 * Drives a beam along its local right axis, scaling its x length to what it reaches and applying
 * damage every damageInterval seconds. A non-penetrating beam box-casts once, damages only the
 * first hit on its target layer and keeps its configured scale. A penetrating beam first casts
 * against Bound to cap its length at 15 or less, is cut shorter only by an Enemy whose ID is 201,
 * resizes itself, then casts for all targets along that length and damages each. With
 * dontStretchUV the texture scale of each listed material follows the x scale, so the texture
 * tiles instead of stretching.
 */
using UnityEngine;
using System.Collections.Generic;

public class Laser : MonoBehaviour
{

    public BulletType bulletType;
    public int damage;
    public bool isPenetrate;
    public float damageInterval;
    public GameObject hitEffect;

    /// <summary>
    /// Cast length; a penetrating beam overwrites it every frame with 15 or the distance to a Bound
    /// hit.
    /// </summary>
    public float maxDistance;
    /// <summary>
    /// Half-extent of the cast box in y and z; the x half-extent is 0.
    /// </summary>
    public float collisonLength;


    public bool dontStretchUV;
    /// <summary>
    /// The first element's localScale.x is the divisor that turns a length into the beam's x scale.
    /// </summary>
    public Transform[] uvTransforms;


    private List<Material> materials;

    LayerMask layer;
    LayerMask boundLayer;
    private Transform myTransform;
    private RaycastHit hit;
    private RaycastHit[] hits;

    private float timer;
    /// <summary>
    /// Separate timer that spaces out hit effects where the beam meets a Bound.
    /// </summary>
    private float boundTimer = 0;
    /// <summary>
    /// Working copy of the local scale; only its x component is changed.
    /// </summary>
    private Vector3 changeScale;//新增变量

    // Use this for initialization
    void Start()
    {
        timer = 0;
        boundTimer = 0;
        myTransform = this.transform;
        changeScale = myTransform.localScale;
        if (bulletType == BulletType.Enemy)
        {
            layer = 1 << 9;
        }
        else if (bulletType == BulletType.Player)
        {
            layer = 1 << 8;
            // Enemy beams leave boundLayer as an empty mask.
            boundLayer = 1 << LayerMask.NameToLayer("Bound");
        }

        if (dontStretchUV)
        {
            materials = new List<Material>();
            for (int i = 0; i < uvTransforms.Length; i++)
            {
                // Renderer.materials returns per-renderer material instances, so texture scale
                // changes stay on this beam's renderers.
                materials.Add(uvTransforms[i].GetComponent<Renderer>().materials[0]);
            }
            if (isPenetrate)
            {
                // A penetrating beam is pre-sized to maxDistance: 15 over a first uvTransform x
                // scale of 0.5 gives x scale 30, and the texture tiles 30 times.
                changeScale.x = maxDistance / uvTransforms[0].localScale.x;
                myTransform.localScale = changeScale;
                for (int i = 0; i < materials.Count; i++)
                {
                    materials[i].mainTextureScale = new Vector2(myTransform.localScale.x, 1);
                }
            }
        }


    }

    void Update()
    {
        if (LevelControl._Instance != null)
        {
            if (LevelControl._Instance.isPause)
            {
                return;
            }

        }
        if (dontStretchUV && !isPenetrate)
        {
            for (int i = 0; i < materials.Count; i++)
            {
                materials[i].mainTextureScale = new Vector2(myTransform.localScale.x, 1);
            }
        }
        if (!isPenetrate)
        {
            if (Physics.BoxCast(myTransform.position,
                new Vector3(0, collisonLength, collisonLength), myTransform.right, out hit,
                Quaternion.identity, maxDistance, layer))
            {
                // Damage lands when timer is 0 or less and then waits damageInterval while contact
                // continues; losing contact resets timer to 0 so the next contact damages at once.
                if (timer <= 0)
                {
                    if (hit.transform.tag == "Can")
                    {
                        hit.transform.GetComponent<CanHit>().Hit();
                    }
                    else if (hit.transform.GetComponent<PlaneM>() != null)
                    {
                        if (!hit.transform.GetComponent<PlaneM>().isBulletNull)
                        {
                            hit.transform.GetComponent<PlaneM>().Hit(damage);
                        }
                    }
                    if (timer <= 0)
                    {
                        timer = damageInterval;
                    }
                }
                timer -= Time.deltaTime;
            }
            else
            {
                timer = 0;
            }
            // Restores the stored scale each frame.
            myTransform.localScale = changeScale;
        }
        else
        {
            float laserLength = 0;
            // Reset each frame so a Bound hit from an earlier frame does not keep the beam short.
            maxDistance = 15;

            if (Physics.BoxCast(myTransform.position,
new Vector3(0, collisonLength, collisonLength), myTransform.right, out hit,
Quaternion.identity, maxDistance, boundLayer)
                && hit.transform.gameObject.layer == LayerMask.NameToLayer("Bound"))
            {
                maxDistance = hit.distance;
                laserLength = maxDistance;
                // A hit effect appears at the Bound point at most once per damageInterval and
                // lives damageInterval plus 0.2 seconds.
                if (boundTimer <= 0)
                {
                    if (hitEffect != null)
                    {
                        GameObject effect = Instantiate(hitEffect, hit.point,
                        Quaternion.identity);
                        if (effect.GetComponent<LaserDestroy>() != null)
                        {
                            effect.GetComponent<LaserDestroy>().destroyTime = damageInterval + 0.2f;

                            effect.GetComponent<LaserDestroy>().DoDestroy();
                        }
                    }
                    boundTimer = damageInterval;
                }
                else
                {
                    boundTimer -= Time.deltaTime;
                }
            }

            if (Physics.BoxCast(myTransform.position,
                new Vector3(0, collisonLength, collisonLength), myTransform.right, out hit,
                Quaternion.identity, maxDistance, layer))
            {
                if (hit.transform.gameObject.GetComponent<Enemy>() != null)
                {
                    // Only an Enemy with ID 201 stops the beam; any other hit leaves the full
                    // length.
                    if (hit.transform.gameObject.GetComponent<Enemy>().ID == 201)
                    {
                        laserLength = hit.distance;
                    }
                    else
                    {
                        laserLength = maxDistance;
                    }
                }
                else
                {
                    laserLength = maxDistance;
                }
            }
            else
            {
                laserLength = maxDistance;
            }

            // Example: laserLength 6 over a first uvTransform x scale of 0.5 gives x scale 12.
            changeScale.x = laserLength / uvTransforms[0].localScale.x;
            myTransform.localScale = changeScale;

            //同方法解决拖尾问题
            if (dontStretchUV)
            {
                for (int i = 0; i < materials.Count; i++)
                {
                    materials[i].mainTextureScale = new Vector2(myTransform.localScale.x, 1);
                }
            }

            // Every target along the beam is hit in the same frame while timer is 0 or less, since
            // timer is reset only after the loop; Cans get CanHit.Hit and no effect, other hits
            // get an effect whether or not they carry PlaneM.
            hits = Physics.BoxCastAll(myTransform.position,
                new Vector3(0, collisonLength, collisonLength), myTransform.right,
                Quaternion.identity, laserLength, layer);
            Debug.DrawRay(myTransform.position, myTransform.right * laserLength);
            if (hits.Length != 0)
            {

                for (int i = 0; i < hits.Length; i++)
                {
                    if (timer <= 0)
                    {
                        if (hits[i].transform.tag == "Can")
                        {
                            hits[i].transform.GetComponent<CanHit>().Hit();
                        }
                        else
                        {
                            if (hits[i].transform.GetComponent<PlaneM>() != null)
                            {
                                if (!hits[i].transform.GetComponent<PlaneM>().isBulletNull)
                                {
                                    hits[i].transform.GetComponent<PlaneM>().Hit(damage);
                                }
                            }

                            if (hitEffect != null)
                            {
                                GameObject effect = Instantiate(hitEffect, hits[i].point,
                                Quaternion.identity);
                                if (effect.GetComponent<LaserDestroy>() != null)
                                {
                                    effect.GetComponent<LaserDestroy>().destroyTime = damageInterval + 0.1f;
                                    effect.GetComponent<LaserDestroy>().DoDestroy();
                                }
                            }
                        }

                    }
                }
                if (timer <= 0)
                {
                    timer = damageInterval;
                }
                timer -= Time.deltaTime;
            }
            else
            {
                timer = 0;
            }


        }

    }

    void OnDisable()
    {
        // Lets a re-enabled beam damage on its first contact.
        timer = 0;
    }
}
