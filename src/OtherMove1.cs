/*
 * Follows the player in the plane. It keeps its own 2D position, copied from the transform on the
 * first call. It starts following for good once the player is at least MaxDistance away. From then
 * on, each frame it steps each axis toward the player and writes the result back with z set to 0.
 */
using UnityEngine;

public class OtherMove1 : MoveInterFace
{

    private Transform tran;
    public Transform Target;
    private Vector2 mPosition;
    private Vector2 mTargetPos;

    private bool isFollow = false;
    public float MinDistance = 1;
    public float MaxDistance = 5;
    public float Speed = 5;

    


    public void Move(PlaneM planeBase)
    {
        if (tran == null)
        {
            tran = planeBase.transform;
            Target = PresentPlayer._Instance.transform;
            mPosition = new Vector2(tran.position.x,tran.position.y);
            mTargetPos =new Vector2(Target.transform.position.x, Target.position.y);
        }

        mTargetPos = new Vector2(Target.transform.position.x, Target.position.y);


        if (Vector2.Distance(mPosition, mTargetPos) >= MaxDistance)
        {

            isFollow = true ;
        }
        if (Vector2.Distance(mPosition, mTargetPos) <= MinDistance)
        {

        }

        if (isFollow)
        {

            if (mPosition.x < mTargetPos.x)
            {
                // Scaling by the absolute cos and sin splits one Speed step between the axes. For
                // a gap of 3 in x and 4 in y, the angle is atan(4/3), so x gets 0.6 and y gets 0.8
                // of Speed times deltaTime.
                mPosition.x += Speed * Time.deltaTime * Mathf.Abs(Mathf.Cos(getAngle()));
            }


            if (mPosition.x > mTargetPos.x)
            {

                mPosition.x -=  Speed * Time.deltaTime * Mathf.Abs(Mathf.Cos(getAngle()));
            }


            if (mPosition.y < mTargetPos.y)
            {
               
                mPosition.y +=  Speed * Time.deltaTime * Mathf.Abs(Mathf.Sin(getAngle()));
            }
            
            if (mPosition.y > mTargetPos.y)
            {

                mPosition.y -=  Speed * Time.deltaTime * Mathf.Abs(Mathf.Sin(getAngle()));
            }

                tran.position = new Vector3(mPosition.x,mPosition.y,0);
        }
        
    }

    /// <summary>
    /// Returns an angle for the gap to the target, worked out by quadrant. Callers use only the
    /// absolute cos and sin, so every quadrant gives the same split as atan(|dy|/|dx|). A zero y
    /// gap is checked last, so equal positions give 0.
    /// </summary>
    private float getAngle()
    {
        float angle = 0f;

        float chajuX = mTargetPos.x - mPosition.x;
        float chajuY = mTargetPos.y - mPosition.y;

        //第一象限  
        if (chajuX > 0 && chajuY > 0)
        {
            angle = Mathf.Atan(chajuY / chajuX);//CHajuY/CHajuX  y--Y方向上的差距，x--X方向上的差距   
        }
        //第二象限  
        if (chajuX < 0 && chajuY > 0)
        {
            angle = Mathf.PI - Mathf.Atan(chajuY / chajuX);
        }
        //第三象限  
        if (chajuX < 0 && chajuY < 0)
        {
            angle = Mathf.PI + Mathf.Atan(chajuY / chajuX);
        }
        //第四象限  
        if (chajuX > 0 && chajuY < 0)
        {
            angle = 2 * Mathf.PI - Mathf.Atan(chajuY / chajuX);
        }

        if (chajuX == 0)
        {
            angle = Mathf.PI / 2;
        }

        if (chajuY == 0)
        {
            angle = 0f;
        }

        return angle;
    }

}
