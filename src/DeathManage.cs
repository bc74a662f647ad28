/*
 * Chooses a death strategy from the plane id. Ids 100 to 199 get DeathPlayer. Ids 200 to 300 get
 * Death2, Death3 or Death4 for 202, 210 and 204, and Death1 for every other id in that range.
 */
using UnityEngine;
public class DeathManage
{
    public DeathManage()
    {

    }
    public DeathInterface DeathStrategy(PlaneM planeBase)
    {
        DeathInterface di = null;
        if (planeBase.ID >= 100 && planeBase.ID < 200)
        {
            di = new DeathPlayer();
        }
        else if (planeBase.ID >= 200 && planeBase.ID <= 300)
        {
            if (planeBase.ID == 202)
            {
                di = new Death2();
            }
            else if (planeBase.plane.id == 210)
            {
                di = new Death3();
            }
            else if (planeBase.plane.id == 204)
            {
                di = new Death4();
            }
            else
            {
                di = new Death1();
            }
        }
        // Ids outside both ranges return null.
        return di;
    }
}
