/// <summary>
/// Shield enemy strategy. It counts the Enemy's shieldTimer down each frame and sets the OpenDun
/// trigger on every frame once 0.2 seconds or less remain.
/// </summary>
public class ShieldAtk : AttackAiInterface
{
    private Enemy em;
    public ShieldAtk()
    {

    }
    public void AttackAI(PlaneM planeBase)
    {
        if (em == null && planeBase is Enemy)
        {
            em = planeBase as Enemy;
        }

        em.shieldTimer -= UnityEngine.Time.deltaTime;
        //开启动画
        if (em.shieldTimer <= 0.2f)
        {
            em.normalanim.SetTrigger("OpenDun");
        }
    }
}
