/*
 * Contact hit box for a transformed player. On hitting an enemy, the coroutine chosen by playerID
 * deals damage, spawns a hit effect, then disables the collider for the player's cd seconds. This
 * acts as a cooldown between hits. Obstacles are knocked away instead. Update watches the level
 * pause flag: on pause it cancels any running coroutine and disables the collider, and on resume
 * it turns the collider back on.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerAtkTrigger : MonoBehaviour
{
    /// <summary>
    /// Only ids 101 to 104 have handlers. Any other id ignores enemies but still knocks obstacles
    /// away.
    /// </summary>
    public int playerID=101;

    public float interval = 0.01f;
    bool isPaused;
    // Start is called before the first frame update
    void Start()
    {
        interval = PresentPlayer._Instance.plane.cd;
    }

    // Update is called once per frame
    void Update()
    {

        if (LevelControl._Instance.isPause)
        {
            if (!isPaused)
            {
                // Stopping coroutines cancels any cooldown that is waiting. Because the collider
                // is re-enabled on resume, a cooldown interrupted by a pause ends early.
                StopAllCoroutines();
               transform.GetComponent<Collider>().enabled = false;
                isPaused = true;
            }

            return;
        }
        else
        {
            if (isPaused)
            {
                isPaused = false;
                transform.GetComponent<Collider>().enabled = true;
            }
            
        }
    }


    private void OnTriggerEnter(Collider other)
    {
    
            if (other.CompareTag("Enemy"))
            {
            if (playerID == 101)
            {
                StartCoroutine(Player1(other));
            }
            else if (playerID == 102)
            {
                StartCoroutine(Player2(other));
            }
            else if (playerID == 103)
            {
                StartCoroutine(Player3(other));
            }
            else if (playerID == 104)
            {
                StartCoroutine(Player4(other));
            }
            
             
               
            }
            
            else if (other.CompareTag("Obstacle"))
            {
                DestroyGear destroyGear = other.GetComponent<DestroyGear>();
                
                destroyGear.FlyAway();
            }
    }

    IEnumerator Player1(Collider other)
        {
            Enemy enemy = other.GetComponent<Enemy>();
        // Bosses (id 250 and above) take a share of maxHp scaled by player attack. Any other enemy
        // gets int.MaxValue damage.
        if (enemy.plane.id>=250)
        {

            // While a teachingManager exists, the rate is tripled. With attack 2 and maxHp 5000,
            // that is 300 damage instead of 100.
            float value = 0.01f;
            if (teachingManager._Instance != null)
            {
                value = 0.03f;
            }

            enemy.Hit((int)(value * PresentPlayer._Instance.plane.attack * enemy.plane.maxHp));
        }
        else 
        {
            enemy.Hit(int.MaxValue);
        }

        GameObject obj = Instantiate(PlaneAssetManage.player1ChangeHitEffect);
        obj.transform.position = enemy.transform.position;
        Destroy(obj, 0.3f);

        // Player1 disables the collider in the same frame as the hit. Player2 to Player4 wait one
        // frame first, so contacts in that next frame are still reported.
        transform.GetComponent<Collider>().enabled = false;
            
            yield return new WaitForSeconds(PresentPlayer._Instance.plane.cd);

            transform.GetComponent<Collider>().enabled = true;
        }
    IEnumerator Player2(Collider other)
        {
            Enemy enemy = other.GetComponent<Enemy>();
        if (enemy.plane.id >= 250)
        {
            enemy.Hit((int)(0.01f * PresentPlayer._Instance.plane.attack * enemy.plane.maxHp));
        }
        else
        {
            enemy.Hit(int.MaxValue);
        }

        GameObject obj = Instantiate(PlaneAssetManage.player2ChangeHitEffect);
        obj.transform.position = enemy.transform.position;
        Destroy(obj, 0.3f);

        yield return null;//等一帧
        transform.GetComponent<Collider>().enabled = false;

            yield return new WaitForSeconds(PresentPlayer._Instance.plane.cd);

            transform.GetComponent<Collider>().enabled = true;
        }

    IEnumerator Player3(Collider other)
    {
        Enemy enemy = other.GetComponent<Enemy>();

        if (enemy.plane.id >= 250)
        {
            enemy.Hit((int)(0.01f * PresentPlayer._Instance.plane.attack * enemy.plane.maxHp));
        }
        else
        {
            enemy.Hit(int.MaxValue);
        }
        GameObject obj = Instantiate(PlaneAssetManage.player4ChangeHitEffect);
        obj.transform.position = enemy.transform.position;
        Destroy(obj, 0.3f);

        yield return null;//等一帧

        transform.GetComponent<Collider>().enabled = false;

        yield return new WaitForSeconds(PresentPlayer._Instance.plane.cd);

        transform.GetComponent<Collider>().enabled = true;
    }

    IEnumerator Player4(Collider other)
    {
        Enemy enemy = other.GetComponent<Enemy>();

        if (enemy.plane.id >= 250)
        {
            enemy.Hit((int)(0.01f * PresentPlayer._Instance.plane.attack * enemy.plane.maxHp));
        }
        else
        {
            enemy.Hit(int.MaxValue);
        }
        GameObject obj = Instantiate(PlaneAssetManage.player4ChangeHitEffect);
        obj.transform.position = enemy.transform.position;
        Destroy(obj, 0.3f);

        yield return null;//等一帧

        transform.GetComponent<Collider>().enabled = false;

        yield return new WaitForSeconds(PresentPlayer._Instance.plane.cd);

        transform.GetComponent<Collider>().enabled = true;
    }
}
