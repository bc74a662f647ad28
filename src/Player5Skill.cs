/*
 * Launches the shapeshift throw. It spawns a short-lived release effect and the Player5ChangeSkill
 * projectile, both as children of the player skeleton. The static isBig flag picks the variant and
 * is read by each projectile when it starts.
 */
using UnityEngine;

public class Player5Skill : MonoBehaviour
{
    public static bool isBig;
  
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void Skill()
    {
        

        // The normal variant spawns the projectile 1 unit left of the skeleton. The big variant
        // spawns it at the skeleton origin, with a nested child scaled 1.7x.
        if (!isBig)
        {
            var shiFangObj = Instantiate(PlaneAssetManage.player5ChangeShiFang);
            shiFangObj.transform.SetParent(PlayerSkeleton._Instance.Skeleton);
            shiFangObj.transform.localPosition = new Vector3(0, 0, 0);

            var obj = Instantiate(PlaneAssetManage.player5ChangeSkill);
            obj.transform.SetParent(PlayerSkeleton._Instance.Skeleton);
            obj.transform.localPosition = new Vector3(-1, 0, 0);
            
            // Only the release effect is destroyed here, after 0.6 s. The projectile handles its
            // own lifetime.
            Destroy(shiFangObj,0.6f);
        }
        else
        {
            var shiFangObj = Instantiate(PlaneAssetManage.player5ChangeShiFang);
            shiFangObj.transform.SetParent(PlayerSkeleton._Instance.Skeleton);
            shiFangObj.transform.localPosition = new Vector3(0, 0, 0);

            var obj = Instantiate(PlaneAssetManage.player5ChangeSkill);
            obj.transform.SetParent(PlayerSkeleton._Instance.Skeleton);
            obj.transform.localPosition = new Vector3(0, 0, 0);

            obj.transform.GetChild(0).GetChild(0).localScale = new Vector3(1.7f,1.7f,1.7f);

            Destroy(shiFangObj, 0.6f);
        }
    }

    private void OnDisable()
    {
        // isBig is static, so disabling any instance clears it for every later throw.
        isBig = false;
    }
}
