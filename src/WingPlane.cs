/*
 * Makes a wingman trail the player and switches its active weapon child. Each instance adds itself
 * to WingPlaneManager in Awake, and the static WingPlanes reads that manager's list; ChangeWeapon
 * turns every weapon off before turning one on, so only one level stays active.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 僚机
/// (跟随主角，随主角的弹道等级切换武器)
/// </summary>
public class WingPlane : MonoBehaviour
{
    /// <summary>
    /// 场景中所有的僚机
    /// </summary>
    public static List<WingPlane> WingPlanes
    {
        get { return WingPlaneManager.Instance.wingPlanes; }
    }

    /// <summary>
    /// 相对主角的位置
    /// </summary>
    public Vector3 offset;
    /// <summary>
    /// 第几架僚机（两架时交替旋转方向）
    /// </summary>
    public int wingPlaneOrder;
    /// <summary>
    /// 每个等级的武器
    /// </summary>
    public GameObject[] weapons;
    /// <summary>
    /// 停火时关闭的发射器
    /// </summary>
    public Transform disableTransform;
    public float followSpeed = 10;

    void Awake()
    {
        WingPlaneManager.Instance.Add(this);
    }

    void Update()
    {
        if (LevelControl._Instance != null && LevelControl._Instance.isPause)
        {
            return;
        }
        if (PresentPlayer._Instance == null)
        {
            return;
        }
        Vector3 target = PresentPlayer._Instance.transform.position + offset;
        // Lerp moves followSpeed * deltaTime of the remaining gap each frame, e.g. 10 * 0.02 = 0.2
        // of the distance at 50 fps; Vector3.Lerp clamps that to 1, so a long frame snaps onto the
        // target.
        transform.position = Vector3.Lerp(transform.position, target, followSpeed * Time.deltaTime);
    }

    /// <summary>
    /// 停火
    /// </summary>
    public void DeactiveTransform()
    {
        disableTransform.gameObject.SetActive(false);
    }

    /// <summary>
    /// 开火
    /// </summary>
    public void ActiveTransform()
    {
        disableTransform.gameObject.SetActive(true);
    }

    /// <summary>
    /// 关闭所有等级的武器
    /// </summary>
    public void DisableAllWeapons()
    {
        for (int i = 0; i < weapons.Length; i++)
        {
            weapons[i].SetActive(false);
        }
    }

    /// <summary>
    /// 打开对应等级的武器（超过最高等级时用最高等级）
    /// </summary>
    public void EnableWeapon(int level)
    {
        // Levels past the last index use the last weapon, e.g. level 5 with 3 weapons gives
        // weapons[2]; a negative level is not clamped and throws.
        if (level > weapons.Length - 1)
        {
            level = weapons.Length - 1;
        }
        weapons[level].SetActive(true);
    }

    /// <summary>
    /// 切换武器等级
    /// </summary>
    public void ChangeWeapon(int level)
    {
        DisableAllWeapons();
        EnableWeapon(level);
    }
}
