/*
 * Thrown projectile for a shapeshifted player. For the first 0.7 seconds it stays pinned to its
 * parent's origin. Then it detaches, turns on its collider and flies along a gravity arc while
 * rotating to face its velocity. It is removed after 5 seconds, at once if the player leaves
 * shapeshift before launch, or when it hits an enemy. A hit damages bosses (id 250 and above); for
 * other enemies it calls EnemyAllDeath on LevelManage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class Player5ChangeSkill : MonoBehaviour
{
    float timer;
    bool isMove;
    public float speed;
    bool isbig;
    public float Power = 10f;   
    public float Angle = 20f;
    public float Gravity = -10f;
    float time = 0.7f;
    Vector3 GravitySpeed = Vector3.zero;
    Vector3 MoveSpeed;
    float dTime;
    Vector3 currentAngle;
    // Start is called before the first frame update
    void Start()
    {
        Destroy(gameObject, 5);
      
       Collider[] cc= Physics.OverlapSphere(transform.position, 5, 1 << LayerMask.NameToLayer("Item"));
        // The launch velocity has length Power and points Angle degrees above +x. With Power 10
        // and Angle 20 it is about (9.40, 3.42, 0).
        MoveSpeed = Quaternion.Euler(new Vector3(0, 0, Angle)) * Vector3.right * Power;

        // Player5Skill.isBig is sampled once here, so later changes do not affect a projectile
        // already spawned.
        isbig = Player5Skill.isBig;

        currentAngle = Vector3.zero;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;


        if (timer >= time && !isMove)
        {

            transform.SetParent(null);
          
            isMove = true;

            transform.GetComponent<Collider>().enabled = true;
        }
        else if (!isMove)
        {
            transform.localPosition = Vector3.zero;

            if (PresentPlayer._Instance.isShapeshifting==0)
            {
                Destroy(this.gameObject);
            }
        }

        if (isMove)
        {
            // dTime is the flight time, so the vertical speed added is Gravity times t. After 0.5
            // s with Gravity -10, GravitySpeed.y is -5 and the total y velocity is about 3.42 - 5
            // = -1.58.
            GravitySpeed.y = Gravity * (dTime += Time.deltaTime);

            transform.position += (MoveSpeed + GravitySpeed) * Time.deltaTime;

            // The z rotation is the angle of the current velocity, atan(vy / vx). This tilts the
            // projectile downward as it falls.
            currentAngle.z= Mathf.Atan((MoveSpeed.y + GravitySpeed.y) / MoveSpeed.x) * Mathf.Rad2Deg;

            transform.eulerAngles = currentAngle;
        }
    }

    private void OnTriggerEnter(Collider other)
    {



        if (other.CompareTag("Enemy"))
        {
            
            StartCoroutine(Player5(other));
        }
        else if (other.CompareTag("Obstacle"))
        {
            DestroyGear destroyGear = other.GetComponent<DestroyGear>();

            destroyGear.FlyAway();

            
        }
    }

    IEnumerator Player5(Collider other)
    {
        var enemy = other.GetComponent<Enemy>();

        // Normal size deals 1% of the boss's maxHp per point of player attack; with attack 5 and
        // maxHp 10000 that is 500. Big size deals about 20% of maxHp whatever the attack.
        if (enemy.plane.id>=250)
        {
            if (!isbig)
            {
                enemy.Hit((int)(0.01f * PresentPlayer._Instance.plane.attack * enemy.plane.maxHp));
            }
            else
            {
                enemy.Hit((int)(0.19999999f * enemy.plane.maxHp));
            }
            
        }
        else
        {
            LevelManage._instance.EnemyAllDeath();
        }

        Music.Instance().PlayCombatMusic("sd_att5");

        var obj=GameObject.Instantiate(PlaneAssetManage.player5ChangeHit);
        obj.transform.position =transform.position;
        // Shakes the background camera for one second, then snaps it back to its local origin.
        GameObject.Find("GameCamera/GameCamera/BGCamera").transform.DOShakePosition(1, 1, 10).OnComplete(()=>GameObject.Find("GameCamera/GameCamera/BGCamera").transform.localPosition=Vector3.zero);
        Destroy(obj, 0.3f);
        Destroy(gameObject);
        yield return null;//等一帧
        
        this.GetComponent<Collider>().enabled = false;

        yield return new WaitForSeconds(PresentPlayer._Instance.plane.cd);

        this.GetComponent<Collider>().enabled = true;
    }

}
