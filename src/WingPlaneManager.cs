/*
 * Loads wing plane settings from the "WingPlane" text table and spawns wing planes with their
 * shooters around PresentPlayer. It also assigns each shooter's per-child damage from the plane's
 * upgrade level. Awake fills idToId, which CreateWingPlane then reads to find the shooter prefab
 * for an id. SetDam divides the level's attack across all shots of a round and scales it by each
 * shooter's own interval. The wingPlanes list, filled through Add, is the set that Clear, Active,
 * Deactive and the weapon methods act on.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Built from one table row. Awake sets only id and shooterId.
/// </summary>
public class WingPlaneData
{
    public int id;
    public int shooterId;
    public List<int> damage;
}

public class WingPlaneManager : MonoBehaviour {

    /// <summary>
    /// Keyed by column 0 of each row. CreateWingPlane indexes it with its id, so an id that was not
    /// loaded throws KeyNotFoundException.
    /// </summary>
    public Dictionary<int, WingPlaneData> idToId = new Dictionary<int, WingPlaneData>();

    private static WingPlaneManager instance;
    public static WingPlaneManager Instance
    {
        get { return instance; }
    }

    /// <summary>
    /// Planes enter this list only through Add; CreateWingPlane does not add the planes it spawns.
    /// </summary>
    public List<WingPlane> wingPlanes;

    public GameObject[] wingPlanePrefabs;

    void Awake()
    {
        instance = this;

        wingPlanes = new List<WingPlane>();
        // The list was just created, so this Clear destroys nothing here.
        Clear();
        string str = MyTools.loadTxt("WingPlane");
        string[] s = MyTools.splitTxt(str);
        // Reads rows 1 to 5 and skips row 0. The table must have at least six lines after
        // splitTxt, and a repeated id in column 0 makes Add throw.
        for (int i = 1; i < 6; i++)
        {
            string[] strs = s[i].Split(',');
            WingPlaneData data = new WingPlaneData();
            data.id = int.Parse(strs[0]);
            data.shooterId = int.Parse(strs[1]);
            idToId.Add(data.id, data);
        }

    }

    public void CreateWingPlane(int id)
    {
        // Maps ids to prefab indexes by subtracting 501: 501 gives 0 and 505 gives 4. Ids outside
        // the prefab array are ignored.
        int rid = id - 501;
        if (rid < 0 || rid >= wingPlanePrefabs.Length)
            return;

        if (PresentPlayer._Instance != null)
        {
            // Index 3 spawns a single plane at the player's position with zero offset.
            if (rid == 3)
            {
                GameObject plane = GameObject.Instantiate(wingPlanePrefabs[rid], PresentPlayer._Instance.transform.position,Quaternion.identity);
                plane.GetComponent<WingPlane>().offset= new Vector3(0,0,0);
                GameObject shooter = GameObject.Instantiate(Resources.Load("Prefabs/BulletShooter/Bullet_" + idToId[id].shooterId)) as GameObject;
                shooter.transform.SetParent(plane.transform);
                shooter.transform.localPosition = Vector3.zero;
                // The plane is instantiated without a parent, so the shooter's root is the plane.
                // Its WingPlane receives the shooter transform and the shooter's weapons.
                shooter.transform.root.GetComponent<WingPlane>().disableTransform = shooter.transform;
                shooter.transform.root.GetComponent<WingPlane>().weapons = shooter.GetComponent<WingPlaneShooter>().weapons;
                SetDam(shooter, rid);
            }
            else
            {
                // Other indexes spawn two planes with y offsets -1 (i = 0) and 0.5 (i = 1, since
                // -1 + 1.5).
                for (int i = 0; i < 2; i++)
                {
                    GameObject plane = GameObject.Instantiate(wingPlanePrefabs[rid], PresentPlayer._Instance.transform.position, Quaternion.identity);
                    if (rid==4)
                    {
                        plane.GetComponent<WingPlane>().offset = new Vector3(-1, -1 + 1.5f * i, 0);
                        // Only index 4 also records each plane's order, 0 or 1.
                        plane.GetComponent<WingPlane>().wingPlaneOrder = i;
                    }
                    else
                    {
                        plane.GetComponent<WingPlane>().offset = new Vector3(-1, -1 + 1.5f * i, 0);
                    }
                    GameObject shooter = GameObject.Instantiate(Resources.Load("Prefabs/BulletShooter/Bullet_" + idToId[id].shooterId)) as GameObject;
                    shooter.transform.SetParent(plane.transform);
                    shooter.transform.localPosition = Vector3.zero;
                    shooter.transform.root.GetComponent<WingPlane>().disableTransform = shooter.transform;
                    shooter.transform.root.GetComponent<WingPlane>().weapons = shooter.GetComponent<WingPlaneShooter>().weapons;
                    SetDam(shooter, rid);
                }
            }
        }
        else
        {
            // Without a player, this spawns two planes at the origin with y offsets -1 and 1. It
            // loads no shooter, sets no damage and does not read idToId.
            for (int i = 0; i < 2; i++)
            {
                GameObject plane = GameObject.Instantiate(wingPlanePrefabs[rid], Vector3.zero, Quaternion.identity);
                plane.GetComponent<WingPlane>().offset = new Vector3(-1, -1 + 2 * i, 0);

            }
        }

    }

    /// <summary>
    /// 设置僚机伤害
    /// </summary>
    /// <param name="shooter"></param>
    /// <param name="i"></param>
    public void SetDam(GameObject shooter, int i)
    {
        // i is the prefab index, 0 to 4; other values leave the damage untouched.
        if (i >= 0 && i <= 4)
        {
            // The shooter must have at least four children, each holding a BaseShoot. Only the
            // first four are used.
            BaseShoot[] bulletShoot = new BaseShoot[4];
            // Counts every shot of one round across all BaseShoot components on the four children.
            // A BulletShoot adds its nWay and any other kind adds 1, so nWay values 3, 3, 1, 1
            // give 8.
            int count = 0;
            for (int j = 0; j < 4; j++)
            {
                bulletShoot[j] = shooter.transform.GetChild(j).GetComponent<BaseShoot>();
                BaseShoot[] bulletShoots = bulletShoot[j].gameObject.GetComponents<BaseShoot>();
                for (int k = 0; k < bulletShoots.Length; k++)
                {
                    if (bulletShoots[k] is BulletShoot)
                    {
                        count += (bulletShoots[k] as BulletShoot).nWay;
                    }
                    else
                    {
                        count += 1;
                    }

                }
            }
            for (int j = 0; j < bulletShoot.Length; j++)
            {
                if (i >= 0 && i <= 4)
                {
                    int damage = 0;
                    // Reads the speed divisor from row 2, column i of planeTypeValue.
                    float speed = PlaneManage._Instance.planeTypeValue[2, i];
                    float rate = 1f;
                    // Later children get more per-shot damage: rates 1, 1.2, 1.4 and 2 for
                    // children 0 to 3.
                    if (j == 1)
                    {
                        rate = 1.2f;
                    }
                    else if (j == 2)
                    {
                        rate = 1.4f;
                    }
                    else if (j == 3)
                    {
                        rate = 2f;
                    }

                    // Child 0's type chooses the formula, and all four children are cast to that
                    // type. They must all match, or the cast yields null and reading its field
                    // throws. If child 0 is none of these types, damage stays 0.
                    if (bulletShoot[0] is BulletShoot)
                    {
                        float groupDelay = 0;
                        for (int l = 0; l < bulletShoot.Length; l++)
                        {
                            groupDelay += (bulletShoot[l] as BulletShoot).groupDelay;
                        }
                        groupDelay /= bulletShoot.Length;
                        // Example: attack 100 at the current level, count 4, average groupDelay
                        // 0.5, speed 2, child 3 (rate 2). That gives 100 / 4 = 25, times 0.5 =
                        // 12.5, divided by 2 = 6.25, times 2 = 12.5, truncated to 12.
                        damage = (int)(1 * GameData.liaojiData[i].tishengAtt[GameBean.liaojiBean[i].lv] / count * groupDelay / speed * rate);
                    }
                    else if (bulletShoot[0] is LaserShoot)
                    {
                        float damageInterval = 0;
                        for (int l = 0; l < bulletShoot.Length; l++)
                        {
                            damageInterval += (bulletShoot[l] as LaserShoot).damageInterval;
                        }
                        damageInterval /= bulletShoot.Length;
                        damage = (int)(1 * GameData.liaojiData[i].tishengAtt[GameBean.liaojiBean[i].lv] / count * damageInterval / speed * rate);
                    }
                    else if (bulletShoot[0] is PunchShoot)
                    {
                        float interval = 0;
                        for (int l = 0; l < bulletShoot.Length; l++)
                        {
                            interval += (bulletShoot[l] as PunchShoot).interval;
                        }
                        interval /= bulletShoot.Length;
                        damage = (int)(1 * GameData.liaojiData[i].tishengAtt[GameBean.liaojiBean[i].lv] / count * interval / speed * rate);
                    }
                    else if (bulletShoot[0] is ProtectionNoShoot)
                    {
                        Debug.Log("save");
                        float interval = 0;
                        for (int l = 0; l < bulletShoot.Length; l++)
                        {
                            interval += (bulletShoot[l] as ProtectionNoShoot).interval;
                        }
                        interval /= bulletShoot.Length;
                        damage = (int)(1 * GameData.liaojiData[i].tishengAtt[GameBean.liaojiBean[i].lv] / count * interval / speed * rate);
                    }
                    // Only the first BaseShoot on child j receives damage. Other BaseShoot
                    // components on the same child were counted in count but are not assigned
                    // here.
                    bulletShoot[j].damage = damage;
                }

            }
        }

    }

    /// <summary>
    /// Entries that are already destroyed compare equal to null and are skipped. The list is
    /// emptied either way.
    /// </summary>
    public void Clear()
    {
        for (int i = 0; i < wingPlanes.Count; i++)
        {
            if (wingPlanes[i] != null)
            {
                Destroy(wingPlanes[i].gameObject);
            }
        }

        wingPlanes.Clear();
    }

    public void Add(WingPlane plane)
    {
        wingPlanes.Add(plane);
    }

    /// <summary>
    /// Unlike Clear, there is no null check, so every entry must still be alive.
    /// </summary>
    public void Active()
    {
        for (int i = 0; i < wingPlanes.Count; i++)
        {
            wingPlanes[i].gameObject.SetActive(true);
        }
    }

    public void Deactive()
    {
        for (int i = 0; i < wingPlanes.Count; i++)
        {
            wingPlanes[i].gameObject.SetActive(false);
        }
    }

    public void DisableAllWeapons()
    {
        for (int i = 0; i < wingPlanes.Count; i++)
        {
            wingPlanes[i].DeactiveTransform();
        }
    }

    public void EnableWeapon()
    {
        for (int i = 0; i < wingPlanes.Count; i++)
        {
            wingPlanes[i].ActiveTransform();
        }
    }

    /// <summary>
    /// Each plane has all of its weapons turned off before EnableWeapon is given the level.
    /// </summary>
    public void WingplaneLevel(int level)
    {
        for (int i = 0; i < wingPlanes.Count; i++)
        {
            wingPlanes[i].DisableAllWeapons();
            wingPlanes[i].EnableWeapon(level);
        }
    }
}
